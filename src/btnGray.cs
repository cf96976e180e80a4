/*
 * Switches a Button between clickable and greyed out, swapping BtnImage's material in step with
 * its interactable flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class btnGray : MonoBehaviour{
	public Image BtnImage;
	public Material GrayMaterial;
	public Material NormalMaterial;

	bool customInteract = false;
	
	public bool CustomInteract{
		get{
			return customInteract ;		
		}
		// Setting the property sets interactable, then sets it again with the material. Calling
		// Enable or Disable directly leaves customInteract unchanged.
		set{
			customInteract = value ;
			GetComponent<Button>().interactable = customInteract;
			SetEnable(value) ;
		}
	}
	public void Disable(){
		GetComponent<Button>().interactable = false ;
		BtnImage.material = GrayMaterial ;
	}

	public void Enable(){
		GetComponent<Button>().interactable = true ;
		BtnImage.material = NormalMaterial ;
	}

	void SetEnable(bool bAble){
		if(bAble){
			Enable();
		}else{
			Disable();
		}
	}
}
