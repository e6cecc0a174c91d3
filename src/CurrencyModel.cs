/*
 * Pairs a currency unit string with its icon texture; both settable.
 */
using UnityEngine;
using Utility;

public class CurrencyModel
{	
	public CurrencyModel() {
	}

    public string currency_unit { get; set; }
    public Texture2D currency_icon { get; set; }

}
