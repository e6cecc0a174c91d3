/*
 * Data holder of four settable string properties, with an empty constructor.
 */
using UnityEngine;

public class ContactModel {
    public ContactModel()
    {
    }
    public string mobile { set; get; }
    public string address { set; get; }
    public string email { set; get; }
    public string fb_page { set; get; }
}
