using UnityEngine;
using UnityEngine.UI;

namespace Bravivio
{
    /// <summary>
    /// A shop tile. The views show and hide its flag objects from the saved purchase state.
    /// </summary>
    public class Item : MonoBehaviour
    {
        public int Index;
        public int CoinValue;
        public Vector3 CurrLocalScale;//记录现在大小

        public Image ItemImg;

        public GameObject Toggle;
        public GameObject Lock;
        public GameObject Check;
        public GameObject RotationLight;
        public GameObject YellowFrame;
        public GameObject WhiteFrame;
        public GameObject PinkFrame;
        public GameObject Mask;

        public virtual void Start()
        {
            CurrLocalScale = transform.localScale;
        }
    }
}
