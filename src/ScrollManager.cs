using Bravivio;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A shop list (BikeScroll or ThemeScroll). The tile nearest to the scrolled position is the one the
/// buy button buys, and it is selected when it is owned.
/// </summary>
public class ScrollManager : MonoBehaviour
{

    public ShopManager.ItemType Type;

    public List<Transform> BikeTrans = new List<Transform>();

    //Wired to the scroll view's value changed event
    public void OnValueChanged(Vector2 _normalizedPosition)
    {
        int nearest = Mathf.RoundToInt(Mathf.Clamp01(_normalizedPosition.x) * (BikeTrans.Count - 1));

        for (int i = 0; i < BikeTrans.Count; i++)
        {
            BikeTrans[i].localScale = i == nearest ? Vector3.one : BikeTrans[i].GetComponent<Item>().CurrLocalScale;
        }

        int index = BikeTrans[nearest].GetComponent<Item>().Index;

        if (Type == ShopManager.ItemType.Bike)
        {
            ShopManager.Instance.BikeIndex = index;
            if (Utils.IsBuyedItem(index))
            {
                ShopManager.Instance.SetSelectItem(index);
            }
        }
        else
        {
            ShopManager.Instance.ThemeIndex = index;
            if (Utils.IsBuyTheme(index))
            {
                ShopManager.Instance.SetSelectTheme(index);
            }
        }
    }
}
