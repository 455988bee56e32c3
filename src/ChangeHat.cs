using UnityEngine;

public class ChangeHat : MonoBehaviour {

		public Material[] materials;
		public GameObject hat;
		public int idx;

		// Use this for initialization
		void Start () {
		
		}
		
		// Update is called once per frame
		void Update () {
		
		}

		/// <summary>
		/// Index idx must lie within materials; it is saved under HatIdx, which PreferenceManager
		/// reads at start.
		/// </summary>
		void OnClick(){
			Debug.Log("ChangeHat");
			hat.renderer.material = materials[idx];
			PlayerPrefs.SetInt("HatIdx", idx);
			PlayerPrefs.Save();
			Debug.Log("Saved HatIdx:"+idx);
		}
}
