// Stand-ins for the store plug-ins (DOTween, Doozy UI, Master Audio, Final IK) and the banner-ad
// service that the Tennis scene calls: only the members called. What a player would see or hear
// is printed as one console line.
using System;
using UnityEngine;

namespace DG.Tweening
{
	public static class DOTween
	{
		public static void Init() { }
	}
}

namespace DoozyUI
{
	public static class UIManager
	{
		public static void ShowNotification(string id, float duration, bool addToQueue, string text, string data) => Console.WriteLine("Notification: " + text);
	}
}

namespace DarkTonic.MasterAudio
{
	public static class MasterAudio
	{
		public static void PlaySound(string sound) => Console.WriteLine("Sound: " + sound);
	}
}

namespace RootMotion.FinalIK
{
	public class AimIK : MonoBehaviour
	{
		public IKSolverAim solver = new IKSolverAim();
	}

	public class IKSolverAim
	{
		public float IKPositionWeight;
		public Transform transform;
		public Vector3 IKPosition;
	}
}

public class XPBannerAds
{
	public static XPBannerAds Instance = new XPBannerAds();
	public void RequestAdmobInter() => Console.WriteLine("Ad: interstitial requested");
	public void AdmobShowBannerAd(bool show) => Console.WriteLine(show ? "Ad: banner shown" : "Ad: banner hidden");
}
