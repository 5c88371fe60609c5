/*
 * Keeps a list of GameWL entries, one per package, and loads each entry's image file into a
 * texture scaled by LcAds.xScale and LcAds.yScale.
 */
using System;
using System.Collections;
using UnityEngine;

public class GameWLManager
{
	public int id = -1;
	public ArrayList gameWLS = new ArrayList();
	public Vector2 menuShowPos = new Vector2(25f, 25f);
	public Vector2 storeShowPos = new Vector2(0f, 410f);
	public Vector2 playShowPos = new Vector2(0f, 410f);
	public Vector2 exitShowPos = new Vector2(0f, 410f);

	/// <summary>
	/// An entry whose package matches is removed before the new one is appended, so an update moves
	/// that package to the end.
	/// </summary>
	public void addGameWL(GameWL gamewl)
	{
		for (int i = 0; i < gameWLS.Count; i++)
		{
			GameWL g = (GameWL) gameWLS[i];
			if (g.package.Equals(gamewl.package))
			{
				gameWLS.RemoveAt(i);
			}
		}
		gameWLS.Add(gamewl);	
	}
	public void loadTextures()
	{
		FileManager fileManager = new FileManager();
		for (int i = 0; i < gameWLS.Count; i++)
		{
			GameWL gameWl = (GameWL)gameWLS[i];
			// A 1×1 texture is created first so LoadImage has something to fill. It replaces the
			// size with the image's own.
			gameWl.texture = new Texture2D(1, 1);
			try
			{
				gameWl.texture.LoadImage(fileManager.ReadFile(fileManager.PathForFile(gameWl.filename)));
				// Each size is multiplied and then truncated: a 200×100 image with both scales at
				// 0.5 becomes 100×50.
				TextureScale.Bilinear(gameWl.texture, (int)(gameWl.texture.width*LcAds.xScale), (int)(gameWl.texture.height*LcAds.yScale));
				Debug.Log("gameWl.texture"+gameWl.texture.width+", "+gameWl.texture.height);
			}
			catch (Exception e) {
				// On any read, decode or scale failure, the entry's texture is set to null and the
				// exception is logged.
				gameWl.texture = null;
				Debug.Log(e.ToString());
			}
		}
	}
}
