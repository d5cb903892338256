using UnityEngine;

public class ItemBike : MonoBehaviour {
   public int index;
    private bool isLock;//是否解锁 
    public Vector3 CurrLocalScale=Vector3.one;//记录现在大小

    /// <summary>
    /// Lock state is read from whether the fifth child is active, so the prefab's child order must
    /// keep the lock object at index 4.
    /// </summary>
    public bool Islock
    {
        get
        {
           return  transform.GetChild(4).gameObject.activeSelf;
        }
    }


    // Use this for initialization
    void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
