using System;
using System.Collections.Generic;

using Seltalio.Common.Social;

using UnityEngine;

namespace Seltalio.Common.Facebook {

	/// <summary>
	/// The player's Facebook friends, whose pictures the leaderboards show. It follows the Facebook
	/// login: NotConnected while nobody is logged in. The plugin gives no friend list or pictures,
	/// so a login makes it Ready with no friends.
	/// </summary>
	public class FacebookFriendManager : IFriendManager {
		public event EventHandler<FriendManagerStateChangedEventArgs> stateChangedEvent;
		public event EventHandler<FriendManagerUserChangedEventArgs> userChangedEvent;

		public FacebookFriendManager() {
			FacebookPlugin.accessTokenChanged += OnAccessTokenChanged;
			Refresh();
		}

		public FriendManagerState state { get; private set; }
		public FriendManagerError error { get { return FriendManagerError.None; } }
		public string name { get { return "Facebook"; } }

		public IUser localUser { get { return null; } }
		public IEnumerable<IUser> friends { get { return new IUser[0]; } }
		public int friendCount { get { return 0; } }

		public bool downloadingPaused { get; set; }
		public bool isDownloadingPortraits { get { return false; } }

		public bool IsUserOfThisType( IUser user ) {
			return false;
		}

		/// <summary>
		/// There is no portrait to download; the request ends at once.
		/// </summary>
		public Coroutine DownloadPortrait( PortraitRequest request, Action<PortraitRequest> completedHandler = null ) {
			completedHandler.SafeInvoke( request );
			return null;
		}

		public Coroutine RefreshPortraits( IEnumerable<IUser> users = null ) {
			return null;
		}

		public Coroutine Refresh() {
			FriendManagerState newState = FacebookPlugin.isLoggedIn ? FriendManagerState.Ready : FriendManagerState.NotConnected;
			if( newState != state ) {
				state = newState;
				if( stateChangedEvent != null ) {
					stateChangedEvent( this, new FriendManagerStateChangedEventArgs( state ) );
				}
			}
			return null;
		}

		public void Dispose() {
			FacebookPlugin.accessTokenChanged -= OnAccessTokenChanged;
		}

		private void OnAccessTokenChanged( bool didChangeUserId, IFacebookAccessToken oldAccessToken, IFacebookAccessToken newAccessToken ) {
			Refresh();
		}
	}
}
