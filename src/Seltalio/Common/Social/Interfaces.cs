/*
 * Social friend manager contracts. IFriendManager is disposable and reports its state and error
 * through change events. It exposes the local user, the friends list and its count, and runs
 * portrait downloads and refreshes as Unity coroutines. IUser describes one user by id, name,
 * portrait with its UTC refresh time, gender, an installed flag and a local-user flag.
 */
using System;
using System.Collections.Generic;

using JetBrains.Annotations;

namespace Seltalio.Common.Social {
	using UnityEngine;

	public interface IFriendManager : IDisposable {
		event EventHandler<FriendManagerStateChangedEventArgs> stateChangedEvent;
		event EventHandler<FriendManagerUserChangedEventArgs> userChangedEvent;

		FriendManagerState	state { get; }
		FriendManagerError	error { get; }

		string				name { get; }

		// Don't access the following before the friend manager has been initialized.
		IUser					localUser { get; }
		IEnumerable<IUser>	friends { get; }
		int					friendCount { get; }

		bool	downloadingPaused { get; set; }
		bool	isDownloadingPortraits { get; }

		bool	IsUserOfThisType([NotNull] IUser user);

		Coroutine	DownloadPortrait(
			[NotNull] PortraitRequest request,
			[CanBeNull] Action<PortraitRequest> completedHandler = null );
		/// <summary>
		/// The users argument defaults to null, and the annotation allows null.
		/// </summary>
		Coroutine	RefreshPortraits(
			[CanBeNull] IEnumerable<IUser> users = null );

		Coroutine	Refresh();
	}

	public interface IUser {
		[NotNull]
		string		id { get; }

		[CanBeNull]
		string		name { get; }

		[CanBeNull]
		Texture2D	portrait { get; }
		System.DateTime portraitRefreshTimeUTC { get; }

		Gender		gender { get; }

		bool		installed { get; }

		bool		isLocalUser { get; }
	}
}
