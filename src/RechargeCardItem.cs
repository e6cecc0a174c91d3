/*
 * A clickable card-type entry. SetData stores the type, shows it through ChangeTextToCurrentMoney
 * and loads its image from a URL; the texture is applied only if one arrives and the RawImage
 * still exists. A click with a type set sends 189 with this item, which RechargeCardMediator
 * passes to RechargeCardView.OnSelectCardType.
 */
using UnityEngine;
using UnityEngine.UI;

public class RechargeCardItem : MonoBehaviour
{
    [HideInInspector]
    public string typeCard;
    public RawImage img;
    public Text txtTitle;
    public float ratio;
    public GameObject objActive;
	// Use this for initialization
	void Start () {
		this.GetComponent<Button>().onClick.AddListener(()=>{
			if(!string.IsNullOrEmpty(this.typeCard)){
				MVC.entrance.gate.Gate.instance.sendNotification(189, this);
			}
		});
		this.img = this.gameObject.GetComponent<RawImage>();
	}

	public void SetData(string url , string type){
		this.typeCard = type;
		this.txtTitle.text = Utility.Convert.ChangeTextToCurrentMoney(type);
         
        ServerWeb.GetImageFromUrl(url,null, (Texture texture) =>{
			if(texture  != null && !this.img.IsDestroyed ()){
				this.img.texture = texture;
				this.img.SetNativeSize();
			}    			
		});
	}
}
