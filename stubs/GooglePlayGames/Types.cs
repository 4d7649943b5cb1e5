// Stand-in for the Google Play Games plug-in: the empty types that the project's declarations name.
namespace GooglePlayGames.BasicApi {
	public interface OnStateLoadedListener {
	}
}

namespace GooglePlayGames.BasicApi.Multiplayer {
	public class Invitation {
	}

	public class TurnBasedMatch {
	}
}
