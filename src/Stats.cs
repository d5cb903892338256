/*
 * A MonoBehaviour whose Unity callbacks are all empty.
 */
using UnityEngine;

public class Stats : MonoBehaviour {


    void OnEnable () {
    }


    void Start () {
    }

    void Update () {
        
    }


}
