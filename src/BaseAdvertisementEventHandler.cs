/*
 * Base for ad event callbacks, with no-op handlers in the EventHandler signature; adClient links
 * back to the client whose events it receives.
 */
using UnityEngine;
using System;


public abstract class BaseAdvertisementEventHandler {
	public BaseAdvertisementClient  adClient { get ; set ; }
	public virtual void  OnLoaded( object sender, EventArgs args ) {

	}
	public virtual void  OnLoadedFaild( object sender, EventArgs args ) {

	}
	public virtual void  OnClosed( object sender, EventArgs args ) {

	}
}
