/*
 * Keeps the shop's saved choices as PlayerPrefs ints: a 1 under BUYED_ITEM_n or BUYED_THEME_n
 * marks bike or theme n bought, and CURR_ITEM, CURR_THEME, SELECTED_ITEM and SELECTED_THEME hold
 * indices. No index is checked against how many items exist.
 */
using UnityEngine;

/// <summary>
/// Purchase flags, the current bike and theme and the last selected ones, kept in PlayerPrefs.
/// Bike 0 and theme 0 are owned from the start.
/// </summary>
public static class Utils
{

    public static bool IsBuyedItem(int _index)
    {
        // An unset key reads 0, so index 0 counts as bought without ever being written; any value
        // other than 1 reads as not bought.
        return _index == 0 || PlayerPrefs.GetInt("BUYED_ITEM_" + _index) == 1;
    }

    public static void SetBuyedItem(int _index)
    {
        PlayerPrefs.SetInt("BUYED_ITEM_" + _index, 1);
    }

    public static bool IsBuyTheme(int _index)
    {
        return _index == 0 || PlayerPrefs.GetInt("BUYED_THEME_" + _index) == 1;
    }

    public static void SetBuyedTheme(int _index)
    {
        PlayerPrefs.SetInt("BUYED_THEME_" + _index, 1);
    }

    public static void SetCurrItem(int _index)
    {
        PlayerPrefs.SetInt("CURR_ITEM", _index);
    }

    public static int GetCurrItem()
    {
        // Before any SetCurrItem this returns 0, the bike owned from the start.
        return PlayerPrefs.GetInt("CURR_ITEM");
    }

    public static void SetCurrTheme(int _index)
    {
        PlayerPrefs.SetInt("CURR_THEME", _index);
    }

    public static int GetCurrTheme()
    {
        return PlayerPrefs.GetInt("CURR_THEME");
    }

    public static void SetSelectedItemIndex(int _index)
    {
        PlayerPrefs.SetInt("SELECTED_ITEM", _index);
    }

    public static void SetSelectedThemeIndex(int _index)
    {
        PlayerPrefs.SetInt("SELECTED_THEME", _index);
    }
}
