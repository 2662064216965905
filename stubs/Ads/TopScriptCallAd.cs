// Stand-in for the ad service behind TopScriptCallAd, written for this project from its caller
// (_TopScript at stage clear); plain: it says there is no ad here.
using UnityEngine;

public class TopScriptCallAd : MonoBehaviour
{
	public void CallAdController()
	{
		Host.Print("[ad] no ad here: the ad service is a stand-in");
	}
}
