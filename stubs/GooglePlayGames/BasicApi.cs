// Stand-in for the game-services plug-in's app state interfaces, which its own
// UnsupportedAppStateClient implements.
namespace GooglePlayGames.BasicApi {

	public interface AppStateClient {

		void LoadState (int slot, OnStateLoadedListener listener);

		void UpdateState (int slot, byte[] data, OnStateLoadedListener listener);
	}

	public interface OnStateLoadedListener {
	}
}
