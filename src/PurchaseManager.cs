/*
 * Picks one purchase manager implementation per run from the running platform and the Polish and
 * premium build flags, and exposes it through a static property.
 */
using Assets.Scripts.PurchaseManager;
using UnityEngine;

public static class PurchaseManager
{
	/// <summary>
	/// Runs before the first read of Instance, so the property is always set when used.
	/// </summary>
	static PurchaseManager()
	{
		switch (Application.platform) 
		{
		case RuntimePlatform.IPhonePlayer:
			// The Polish flag is tested before premium, so a build with both gets the Polish
			// manager.
			if (Constants.IsPolishVersion) 
			{
				Instance = new UnibillPolishPurchaseManager ();
			}
			else if (Constants.IsPremium)
			{
				Instance = new UnibillPremiumPurchaseManager ();
			}
			else 
			{
				Instance = new UnibillPurchaseManagerInstance ();
			}
			break;
		case RuntimePlatform.MetroPlayerX86:
		case RuntimePlatform.MetroPlayerX64:
		case RuntimePlatform.MetroPlayerARM:
		case RuntimePlatform.OSXPlayer:
			Instance = new UnibillPurchaseManagerInstance();
			break;
		case RuntimePlatform.WP8Player:
			Instance = new UnibillWP8PurchaseManagerInstance();
			break;
		case RuntimePlatform.Android:
			if(Constants.IsPolishVersion)
			{
				Instance = new UnibillPolishPurchaseManager();
			}
			else if(Constants.IsPremium)
			{
				Instance = new UnibillPremiumPurchaseManager();
			}
			else
			{
				Instance = new UnibillPurchaseManagerInstance();
			}
			break;
			// Any unlisted platform, the editor included, gets the editor implementation.
			default:
			Instance = new EditorPurchaseManagerInstance();
			break;
		}
	}

	public static PurchaseManagerInstance Instance { get; private set; }

	public static void Invalidate()
	{

	}
}
