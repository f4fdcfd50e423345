// Stand-in for the ad service, which is not rebuilt: each call prints "ads: <method>".
using System;
using System.Runtime.CompilerServices;

public class AdsManager
{
	public static readonly AdsManager Instance = new AdsManager ();

	static void Show ([CallerMemberName] string method = "") => Console.WriteLine ("ads: " + method);

	public void nativeaddLarge () => Show ();
	public void nativeaddmedium () => Show ();
	public void nativeaddsmall () => Show ();
	public void nativeaddsmallcenter () => Show ();
	public void Nativealargedestroy () => Show ();
	public void Nativeamediumdestroy () => Show ();
	public void NativeaSmalldestroy () => Show ();
	public void NativeaSmalldestroycenter () => Show ();
	public void HideBanner () => Show ();
	public void ShowInterstitial () => Show ();
	public void ShowAppLovin () => Show ();
	public void ShowApplovinStartapp () => Show ();
	public void ShowUnityAdmobApplovinStartapp () => Show ();
	public void ShowUnityHeyzappapplovinStartappadmob () => Show ();
	public void ShowHeyzappAmobStartapp () => Show ();
}
