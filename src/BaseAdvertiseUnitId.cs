/*
 * Picks an ad unit id string for the platform the app is running on. Subclasses override the iOS
 * and Android getters. The editor and any other platform get fixed fallback strings instead.
 */
using UnityEngine;


public abstract class BaseAdvertiseUnitId
{
	/// <summary>
	/// Defaults to empty, so a subclass that does not override this passes an empty id on that
	/// platform.
	/// </summary>
	protected virtual string  iOSAdUnitId { get { return string.Empty ; } }
	protected virtual string  androidAdUnitId { get { return string.Empty ; } }
	protected string  unityEditorAdUnitId { get { return "unused" ; } }
	protected string  unexpectedPlatformAdUnitId { get { return "unexpected_platform" ; } }
	public string GetAdUnitId()
	{
		string adUnitId = string.Empty ;
		RuntimePlatform  platform = Application.platform ;
		switch ( platform ) {
		case RuntimePlatform.IPhonePlayer:
			adUnitId = iOSAdUnitId ;
			break ;
		case RuntimePlatform.Android:
			adUnitId = androidAdUnitId ;
			break ;
		case RuntimePlatform.OSXEditor:
		case RuntimePlatform.WindowsEditor:
			adUnitId = unityEditorAdUnitId ;
			break ;
		default:
			adUnitId = unexpectedPlatformAdUnitId ;
			break ;
		}
		return adUnitId ;
	}
}
