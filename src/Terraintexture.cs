using UnityEngine;

using UnityEngine.UI;

public class Terraintexture : MonoBehaviour {

	public int surfaceIndex = 0;
	Terrain terrain;
	TerrainData terrainData;
	Vector3 terrainPos;
	
	void Start() {
		terrain = Terrain.activeTerrain;
		terrainData = terrain.terrainData;
		terrainPos = terrain.transform.position;
	}
	// Update is called once per frame
	void Update () {
		surfaceIndex = GetMainTexture (transform.position);
	}

	void OnGUI () {
		// On-screen readout of the dominant texture under this object.
		GUI.Box (new Rect (100f, 100f, 200f, 25), 
			"index: " + surfaceIndex.ToString() + ", name: " + terrainData.splatPrototypes[surfaceIndex].texture.name);
	}

	float[] GetTextureMix(Vector3 WorldPos)
	{
		// calculate which splat map cell the worldPos falls within (ignoring y)
		// (clamped to the map's edge cells, so a position off the terrain reads the nearest edge)
		int mapX 	= Mathf.Clamp((int) ((WorldPos.x - terrainPos.x) / terrainData.size.x * terrainData.alphamapWidth), 0, terrainData.alphamapWidth - 1);
		int mapZ 	= Mathf.Clamp((int) ((WorldPos.z  - terrainPos.z) / terrainData.size.z * terrainData.alphamapHeight), 0, terrainData.alphamapHeight - 1);
		// get the splat data for this cell as a 1x1xN 3d array (where N = number of textures)
		float[,,] splatmapData 	= terrainData.GetAlphamaps (mapX, mapZ, 1, 1);
		// extract the 3D array data to a 1D array:
		float[] cellMix = new float[splatmapData.GetUpperBound(2) + 1];
		for (int n=0; n<cellMix.Length; ++n) {
			cellMix[n] = splatmapData[0, 0, n];
		}
		return cellMix;
	}

	int GetMainTexture(Vector3 WorldPos)
	{
		// returns the zero-based index of the most dominant texture
		// on the main terrain at this world position.
		float[] mix = GetTextureMix(WorldPos);
		// Because the search starts at 0 and uses a strict >, ties and an all-zero mix return the
		// lowest index.
		float maxMix = 0;
		int maxIndex = 0;
		// loop through each mix value and find the maximum
		for (int n=0; n<mix.Length; ++n) {
			if (mix[n] > maxMix) {
				maxIndex = n;
				maxMix = mix[n];
			}
		}
		return maxIndex;
	}


}
