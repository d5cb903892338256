/*
 * Holds two lists of bools, one for bikes and one for themes.
 */
using System.Collections.Generic;

public class UserData
{
    public List<bool> BikelockList = new List<bool>();
    public List<bool> ThemeLockList = new List<bool>();
}
