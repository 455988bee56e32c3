/*
 * On start, restores the saved hat material index and the hat's visibility from PlayerPrefs. On
 * first run, it saves the inspector defaults instead.
 */
using UnityEngine;

public class PreferenceManager : MonoBehaviour {


	public int hatIdx;
	public Material[] hatMaterials;
	public GameObject hat;
	public string hasHat = "true";

	// Use this for initialization
	void Start () {
		if(PlayerPrefs.HasKey("HatIdx")){
			hatIdx = PlayerPrefs.GetInt("HatIdx");
			Debug.Log("HatIdx:"+hatIdx);
		}else{
			PlayerPrefs.SetInt("HatIdx", hatIdx);
			PlayerPrefs.Save();
		}
		// The index must lie within hatMaterials, whether it came from the inspector or from
		// storage.
		hat.renderer.material = hatMaterials[hatIdx];

		if(PlayerPrefs.HasKey("Hat")){
			hasHat = PlayerPrefs.GetString("Hat");
			Debug.Log("Hat:"+hasHat);
		}else{
			PlayerPrefs.SetString("Hat", hasHat);
			PlayerPrefs.Save();
		}
		
		// Any stored value other than "true" or "false" leaves the hat's active state as it is.
		if(hasHat == "true"){
			hat.SetActive(true);
		}else if(hasHat == "false"){
			hat.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
