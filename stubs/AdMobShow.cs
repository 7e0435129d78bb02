// Stand-in for the AdMob ad service component: it requests no ad and grants nothing.
using UnityEngine;

public class AdMobShow : MonoBehaviour {
	public void Show () {
		Debug.Log("AdMobShow: no ad service here, nothing shown");
	}
}
