/*
 * Gathers string constants naming store items; each pack value puts a quantity, a dot, then the
 * item kind.
 */
using UnityEngine;

public class StoreClass
{
public const string removeads = "removeads";

public const string gift1="gift1";
public const string gift2="gift2";
public const string gift3="gift3";

	/// <summary>
	/// The nos constants are numbered 0 to 2, while the diamond constants carry their quantity in
	/// their names.
	/// </summary>
	public const string nos0="30.nos";
	public const string nos1="75.nos";
	public const string nos2="150.nos";

		public const string diamonds100="100.diamonds";
	public const string diamonds210="210.diamonds";
	public const string diamonds340="340.diamonds";
	public const string diamonds600="600.diamonds";
	public const string diamonds950="950.diamonds";
	public const string diamonds2000="2000.diamonds";
	public const string diamonds3500="3500.diamonds";
	public const string diamonds7500="7500.diamonds";

}
