/*
 * Applies the texture at the chosen index to the ground material, unloads and nulls every other
 * texture in the array, then frees unused assets.
 */
using UnityEngine;

public class GroundTextureHandler : MonoBehaviour {

	public Texture2D[] groundTextures;
	public Material groundMaterial;

	public void SetGround(int index){
		for (int i = 0; i < groundTextures.Length; i++) {
			if(index == i){
				groundMaterial.mainTexture = groundTextures[index];
			} else {
				Resources.UnloadAsset(groundTextures[i]);
				groundTextures[i] = null;
			}
		}
		Resources.UnloadUnusedAssets();
	}

	void Start(){
		SetGround(PlayerGroundSelection.IndexOfPlayGround);
	}
}
