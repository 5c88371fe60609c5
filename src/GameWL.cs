/*
 * Data for one entry: package, image and file names, show flags, interval and count settings, how
 * many times it has been shown, and its loaded texture.
 */
using UnityEngine;

public class GameWL
{
	public string name = "";
	public string package = "";
	public string img = "";
	public string filename = "";
	public bool bMenuShow = true;
	public bool bPlayShow = true;
	public int showinterval = 3*60;
	public int showcount = 2;
	public int adtype = 0;
	public bool bStoreShow = false;
	public bool bExitShow = false;
	public int hasShowCount = 0;

	public Texture2D texture;
}
