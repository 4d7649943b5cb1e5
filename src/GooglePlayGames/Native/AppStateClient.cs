using GooglePlayGames.BasicApi;
using System;

namespace GooglePlayGames.Native
{
	// Summary:
	//     Interface to interact with the Cloud Save API.
	internal interface AppStateClient
	{
		// Summary:
		//     Loads the cloud saved game for the user, and invokes the specified callback with
		//     the result. This operation is asynchronous, so the callback may not be immediately
		//     invoked by design.
		//
		// Parameters:
		//   slot:
		//     The slot to load.  This must be in the range [0, GameInfo.MaxUserSlot].
		//
		//   listener:
		//     A callback to be invoked when the load completes. It will be passed the status
		//     of the returned operation.
		//
		// Exceptions:
		//   System.ArgumentOutOfRangeException:
		//     Thrown if the slot was out of range.
		void LoadState (int slot, OnStateLoadedListener listener);
		//
		// Summary:
		//     Updates the cloud saved game for the user.
		//
		// Parameters:
		//   slot:
		//     The slot to update.  This must be in the range [0, GameInfo.MaxUserSlot].
		//
		//   data:
		//     The data.  This cannot be an empty list or larger than GameInfo.MaxSize.
		//
		//   listener:
		//     A callback to be invoked when the update completes. It will be passed the status
		//     of the returned operation.
		//
		// Exceptions:
		//   System.ArgumentException:
		//     Thrown if the data was too large to be sent to the API.
		//
		//   System.ArgumentOutOfRangeException:
		//     Thrown if the slot was out of range.
		void UpdateState (int slot, byte[] data, OnStateLoadedListener listener);
	}
}
