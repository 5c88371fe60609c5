/*
 * Fills one entry of the map list and reports clicks on it. MapView calls Init with the entry's
 * display data and subscribes to Click, which receives the map id and list position.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class MapSelelct:MonoBehaviour {
	public Image mapSprite;
	private int id;
	private int index;
	public Action<int, int> Click;
	public Image[] stars;
	public Text mapName;
   public Text modeName;
	public Text txtNeedStar;

	public Image Locked;

	public GameObject UnLocked;


	public void Init(int id, int index, string name, Sprite map, string modename, int starNum, int needStars, bool locked) {
		this.index = index;
		mapSprite.sprite = map;
		this.id = id;

		modeName.text = modename;
		mapName.text = name;

		// A locked entry shows its lock overlay and required star count and disables its Button.
		// An unlocked entry hides the lock image and whitens the first starNum star images, so
		// starNum must not exceed stars.Length.
		if (locked)
		{
			UnLocked.SetActive(true);
			gameObject.GetComponent<Button>().enabled = false;
			txtNeedStar.transform.parent.gameObject.SetActive(true);
			txtNeedStar.text = needStars.ToString();
		}
		else
		{
			Locked.gameObject.SetActive(false);
			for (int i = 0; i < starNum; i++)
			{
				stars[i].color = Color.white;
			}
		}
		
		
	
	}



	public void OnBtnClick()
	{
			// With no subscriber, a click does nothing.
			if (Click != null)
				{
					Click (id, index);
				}
	}
}
