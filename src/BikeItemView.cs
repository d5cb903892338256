using Bravivio;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A shop tile for one bike. It follows ThemeItemView's rule with the bike's purchase flag and the
/// current bike.
/// </summary>
public class BikeItemView : Item
{

    public void UpdateStatus()
    {
        bool IsBuy = Utils.IsBuyedItem(Index);

        bool IsCurr = IsBuy == true && Utils.GetCurrItem() == Index;

        Toggle.SetActive(!IsBuy || Utils.GetCurrItem() == Index);
        Lock.SetActive(!IsBuy);
        Check.SetActive(IsCurr);

        RotationLight.SetActive(Utils.GetCurrItem() == Index);

        YellowFrame.SetActive(IsCurr);
        WhiteFrame.SetActive(Utils.GetCurrItem() == Index);

        PinkFrame.SetActive(!IsCurr);

        Mask.SetActive(Utils.GetCurrItem() != Index);
    }

    //Shows the bike's body and both of its wheels
    public void SetSprite(Sprite _body, Sprite _wheel)
    {
        ItemImg.sprite = _body;
        ItemImg.transform.Find("F_Wheel").GetComponent<Image>().sprite = _wheel;
        ItemImg.transform.Find("R_Wheel").GetComponent<Image>().sprite = _wheel;
    }
}
