/*
 * At Start, applies the selected bat's look. The index in StaticVariables picks a model group (0
 * to 2, 3 to 6, or 7 to 10), and the same index picks the texture from BatTextures.
 */
using UnityEngine;
using System.Collections.Generic;

public class BatHandler : MonoBehaviour {
	public List<GameObject> BatModels;
	public List<Texture> BatTextures;

	void Start ()
	{
		CurrentBatModel_n_Tex();
	}
	
	void CurrentBatModel_n_Tex()
	{
		if(StaticVariables._iSelectedBat<=2)
		{
			// Only the first group hides all models before showing model 0; the other groups leave
			// every active state as it was.
			for (int m = 0; m < BatModels.Count; m++) {
				BatModels[m].SetActive(false);			
			}
			BatModels[0].SetActive(true);
			BatModels[0].GetComponent<Renderer>().material.mainTexture=BatTextures[StaticVariables._iSelectedBat];
		}
		else if(StaticVariables._iSelectedBat>2&&StaticVariables._iSelectedBat<=6)
		{
			BatModels[1].GetComponent<Renderer>().material.mainTexture=BatTextures[StaticVariables._iSelectedBat];
		}
		else if(StaticVariables._iSelectedBat>6&&StaticVariables._iSelectedBat<=10)
		{
			BatModels[2].GetComponent<Renderer>().material.mainTexture=BatTextures[StaticVariables._iSelectedBat];
		}
    }
}//class
