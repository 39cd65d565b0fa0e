/*
 * Plays one marker's voice memo at a time through a DirectSoundPlayer, keeping the current marker
 * and player and passing the player's position and completion events on to subscribers. Play
 * builds a new player through MakePlayer, which checks that the file exists, disposes any previous
 * player, subscribes to the new player's events and raises Played before the player is started.
 * When the player reports Done, or Stop is called, the player is stopped, disposed and cleared,
 * while Marker keeps its last value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Haskellable.Code.Monads.Maybe;
using VenusCore.Gears;
using VenusCore.Gears.Parameters;

namespace VenusGraphController.UserControllers
{
	internal class VoiceMemoPlayGround
	{
		#region Member

		private Action changePositionHandler;
		private Action doneHandler;
		private Action playedHandler;

		#endregion

		#region Property

		public Marker Marker { get; private set; }
		public DirectSoundPlayer Player { get; private set; }

		#endregion

		#region Event

		public event Action ChangePosition
		{
			add
			{
				// These accessors, like those of the other two events, use a compare-and-swap
				// loop: if another thread changed the handler field between the read and the swap,
				// CompareExchange returns the newer value and the combine is retried on it, so a
				// concurrent subscription is not lost.
				var original = changePositionHandler;
				Action changed;
				do
				{
					changed = original;
					var combinate = (Action)Delegate.Combine(changed, value);
					original = System.Threading.Interlocked.CompareExchange(ref changePositionHandler, combinate, changed);
				} while (original != changed);
			}
			remove
			{
				var original = changePositionHandler;
				Action changed;
				do
				{
					changed = original;
					var removed = (Action)Delegate.Remove(changed, value);
					original = System.Threading.Interlocked.CompareExchange(ref changePositionHandler, removed, changed);
				} while (original != changed);
			}
		}
		public event Action Done
		{
			add
			{
				var original = doneHandler;
				Action changed;
				do
				{
					changed = original;
					var combinate = (Action)Delegate.Combine(changed, value);
					original = System.Threading.Interlocked.CompareExchange(ref doneHandler, combinate, changed);
				} while (original != changed);
			}
			remove
			{
				var original = doneHandler;
				Action changed;
				do
				{
					changed = original;
					var removed = (Action)Delegate.Remove(changed, value);
					original = System.Threading.Interlocked.CompareExchange(ref doneHandler, removed, changed);
				} while (original != changed);
			}
		}
		public event Action Played
		{
			add
			{
				var original = playedHandler;
				Action changed;
				do
				{
					changed = original;
					var combinate = (Action)Delegate.Combine(changed, value);
					original = System.Threading.Interlocked.CompareExchange(ref playedHandler, combinate, changed);
				} while (original != changed);
			}
			remove
			{
				var original = playedHandler;
				Action changed;
				do
				{
					changed = original;
					var removed = (Action)Delegate.Remove(changed, value);
					original = System.Threading.Interlocked.CompareExchange(ref playedHandler, removed, changed);
				} while (original != changed);
			}
		}

		#endregion

		#region Method

		#region Public

		/// <summary>
		/// True only when m is the current marker, a player exists and its Played value is below 1;
		/// with no marker or no player, the query yields nothing and false is returned.
		/// </summary>
		public bool IsPlay(Marker m)
		{
			var result =
				from mrk in Marker.ToMaybe()
				from p in Player.ToMaybe()
				where mrk == m
				where p.Played < 1
				select true;
			return result.Return(false);
		}

		public void Play(Marker m)
		{
			MakePlayer(m).On(p => p.Play());
		}

		private IMaybe<DirectSoundPlayer> MakePlayer(Marker m)
		{
			// checkPath yields a value only for a non-null marker whose file is missing; setMarker
			// passes the marker on only when checkPath is empty, so a null marker or a missing
			// file leaves all state unchanged and Play does nothing.
			var checkPath =
				from mm in m.ToMaybe()
				where !System.IO.File.Exists(m.VoiceMemoFilePath)
				select "VOICE_MEMO_PLAY_ERROR_NOT_FOUND";
			var setMarker = from mm in m.ToMaybe()
							where checkPath.IsNothing
							select mm;
			setMarker.On(mrk =>
			{
				Marker = m;
				// The previous player is disposed before it is replaced, so only one player is
				// open at a time.
				Player.ToMaybe().On(p => p.Dispose());
				Player = new DirectSoundPlayer(m.VoiceMemoFilePath);
				Player.ChangePosition += Player_ChangePosition;
				Player.Done += Player_Done;
				// Played fires once the new player is wired to its events, before Play starts it.
				playedHandler.ToMaybe().On(ev => ev());
			});
			return setMarker.Select(q => Player);
		}

		private void Player_Done()
		{
			doneHandler.ToMaybe().On(ev => ev());
			// After this the player is stopped, disposed and set to null, so IsPlay returns false
			// until the next Play.
			Player.ToMaybe().On(p => p.Stop());
			Player.ToMaybe().On(p => Player.Dispose());
			Player.ToMaybe().On(p => Player = null);
		}

		private void Player_ChangePosition()
		{
			changePositionHandler.ToMaybe().On(ev => ev());
		}

		public void Stop()
		{
			Player.ToMaybe().On(p => p.Stop());
			Player.ToMaybe().On(p => p.Dispose());
			Player.ToMaybe().On(p => Player = null);
		}

		#endregion

		#endregion
	}
}
