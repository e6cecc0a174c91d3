/*
 * Describes one UI window: name, Resources load path, spawn position and parent.
 */
using UnityEngine;

public class UISource {
    public UISource() { 
        
    }
    public string name { set; get; }
    public string loadPath { set; get; }
    public Vector3 position { set; get; }
    public string parent { set; get; }
}
