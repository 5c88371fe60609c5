/*
 * Test-drive mode that scores stars from the rank passed in: first gives three, second none, and
 * other ranks leave them unchanged before StarChange.
 */
using UnityEngine;

public class GC_TestDrive : GameControll {

	public GC_TestDrive()
	{


	}
	
	/// <summary>
    /// 计算得星
    /// </summary>
    protected override void CalculateStar(int rank)
	{
		switch(rank)
		{
			case 1:
				star = 3;
				MapManager.Instance.currentMap.StarNum = 3;
				break;
			case 2:
				star = 0;
				MapManager.Instance.currentMap.StarNum = 0;
				break;
		}
		StarChange();
	}
}
