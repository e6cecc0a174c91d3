/*
 * Data holder of four strings; avatar is a field, the others are properties.
 */
using UnityEngine;


using Utility;

public class BuddyModel {
    public BuddyModel()
    {        
    }
    public string username { set; get; }
    public string level { set; get; }
    public string exp { set; get; }

    public string avatar;
}
