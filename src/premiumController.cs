/*
 * Holds the bird and item-button textures as statics copied from the inspector in Awake. It also
 * reads a premium flag from PlayerPrefs, where GetInt gives 0 when the key was never saved.
 * setTextures chooses the item button texture and reapplies the bird's textures. A purchase sets
 * and saves the flag, records bird color 1 with storeController and then reapplies the textures.
 */
using System;
using UnityEngine;

[Serializable]
public class premiumController : MonoBehaviour
{
	public Texture2D _birdTextureNormal;

	public Texture2D _birdTexturePremium;

	public Texture2D _wingsTextureNormal;

	public Texture2D _wingsTexturePremium;

	public GameObject _birdBodyGeom;

	public GameObject _birdWingsGeomA;

	public GameObject _birdWingsGeomB;

	public GameObject _itemButton;

	public UnityEngine.Texture _itemButtonTextureA;

	public UnityEngine.Texture _itemButtonTextureB;

	[NonSerialized]
	public static Texture2D birdTextureNormal;

	[NonSerialized]
	public static Texture2D birdTexturePremium;

	[NonSerialized]
	public static Texture2D wingsTextureNormal;

	[NonSerialized]
	public static Texture2D wingsTexturePremium;

	[NonSerialized]
	public static GameObject birdBodyGeom;

	[NonSerialized]
	public static GameObject birdWingsGeomA;

	[NonSerialized]
	public static GameObject birdWingsGeomB;

	[NonSerialized]
	public static UnityEngine.Texture itemButtonTextureA;

	[NonSerialized]
	public static UnityEngine.Texture itemButtonTextureB;

	[NonSerialized]
	public static int isPremium;

	[NonSerialized]
	public static GameObject itemButton;

	public virtual void Awake()
	{
		premiumController.birdTextureNormal = this._birdTextureNormal;
		premiumController.birdTexturePremium = this._birdTexturePremium;
		premiumController.wingsTextureNormal = this._wingsTextureNormal;
		premiumController.wingsTexturePremium = this._wingsTexturePremium;
		premiumController.birdBodyGeom = this._birdBodyGeom;
		premiumController.birdWingsGeomA = this._birdWingsGeomA;
		premiumController.birdWingsGeomB = this._birdWingsGeomB;
		premiumController.itemButton = this._itemButton;
		premiumController.itemButtonTextureA = this._itemButtonTextureA;
		premiumController.itemButtonTextureB = this._itemButtonTextureB;
		premiumController.isPremium = PlayerPrefs.GetInt("isPremium");
	}

	public static void setTextures()
	{
		// Texture B is used when get01 returns 1, and texture A for any other value.
		if (dorbetixUtils.get01() == 1)
		{
			itemButton.renderer.material.mainTexture = itemButtonTextureB;
		}
		else
		{
			itemButton.renderer.material.mainTexture = itemButtonTextureA;
		}
		setBirdColor();
	}

	public static void wasSuccessfullyPurchased()
	{
		isPremium = 1;
		PlayerPrefs.SetInt("isPremium", premiumController.isPremium);
		// storeController.saveBirdColor runs before setTextures, which ends by reading
		// storeController.birdColor in setBirdColor.
		storeController.saveBirdColor(1);
		premiumController.setTextures();
	}

	public static void forceAndroidPremium()
	{
		// Takes the same path as a real purchase, so the flag is persisted too.
		print("Forcing android into premium mode");
		premiumController.wasSuccessfullyPurchased();
	}

	public static void setBirdColor()
	{
		int num = storeController.birdColor;
		// Only color 0 gets the normal textures; any other value, not just 1, selects the premium
		// set for the body and both wing meshes.
		if (num == 0)
		{
			birdBodyGeom.renderer.material.mainTexture = birdTextureNormal;
			birdWingsGeomA.renderer.material.mainTexture = wingsTextureNormal;
			birdWingsGeomB.renderer.material.mainTexture = wingsTextureNormal;
		}
		else
		{
			birdBodyGeom.renderer.material.mainTexture = birdTexturePremium;
			birdWingsGeomA.renderer.material.mainTexture = wingsTexturePremium;
			birdWingsGeomB.renderer.material.mainTexture = wingsTexturePremium;
		}
	}
}
