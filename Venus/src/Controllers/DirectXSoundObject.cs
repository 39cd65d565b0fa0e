using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Haskellable;
using Venus.Views;
using VenusCore.Gears;
using Microsoft.DirectX.DirectSound;

namespace Venus.Controllers
{
	#region [DIRECT SOUND OBJECT]
	/// <summary>
	/// DirectXサウンドオブジェクトを操作するモジュール
	/// </summary>
	/// <remarks>
	/// データブロックを作る場合はコンストラクタで以下値を指定すること
	/// new BufferDescription()
	///	{
	///		Format = 使用するフォーマット, <BR/>
	///		BufferBytes = データサイズ[Byte], <BR/>
	///		Flags = BufferDescriptionFlags.GlobalFocus |
	///				BufferDescriptionFlags.GetCurrentPosition2 |
	///				BufferDescriptionFlags.ControlPositionNotify;
	/// };
	/// </remarks>
	internal class DirectXSoundObject : IDisposable
	{
		#region メンバー変数
		/// <summary>
		/// DirectXサウンド・デバイス
		/// </summary>
		private Device device;

		/// <summary>
		/// 読み書き用バッファ（セカンダリ・バッファ）
		/// </summary>
		private SecondaryBuffer buff;

		/// <summary>
		/// 再生位置通知
		/// </summary>
		private List<Notify> notify;

		/// <summary>
		/// コントロール・ハンドラ
		/// </summary>
		private Control ctrl;

		/// <summary>
		/// 使用するデバイスのGUID
		/// </summary>
		private Guid deviceInfo;

		/// <summary>
		/// 使用するデータのフォーマット
		/// </summary>
		private WaveFormat format;

		/// <summary>
		/// 再生位置通知ハンドル
		/// </summary>
		private Microsoft.Win32.SafeHandles.SafeWaitHandle handle;

		/// <summary>
		/// Deviceが使用中か
		/// </summary>
		public bool IsOpen { get; set; }
		#endregion

		#region	排他制御用オブジェクト
		/// <summary>
		/// 排他制御用オブジェクト
		/// </summary>
		private object syncLock = new object();
		#endregion

		#region コンストラクタ
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="ctrl">コントロールハンドル</param>
		public DirectXSoundObject(Control ctrl)
		{
			this.ctrl = ctrl;
			notify = new List<Notify>();
			IsOpen = false;
		}
		#endregion

		/// <summary>
		/// デバイス情報を設定する
		/// </summary>
		/// <param name="deviceId">デバイス情報</param>
		/// <param name="format">フォーマット情報</param>
		/// <param name="handle">再生位置通知ハンドラ</param>
		/// <param name="notifyDiv">再生位置通知の分割値</param>
		public void SetDevice(Guid deviceId, WaveFormat format, Microsoft.Win32.SafeHandles.SafeWaitHandle handle, int notifyDiv)
		{
			// Holding the lock across Open stops Play, Write or Dispose from running while the
			// buffer is being replaced.
			lock (syncLock)
			{
				// デバイス情報をセット
				deviceInfo = deviceId;	// デバイス情報
				this.format = format;	// データフォーマット
				this.handle = handle;	// 再生位置通知ハンドラ
				// デバイスを開く
				this.Open(notifyDiv);
			}
		}

		/// <summary>
		/// デバイスを開く
		/// </summary>
		/// <param name="notifyDiv">再生位置通知の分割値</param>
		private void Open(int notifyDiv)
		{
			// Open reports failure only through IsOpen, so callers must check it before Play, Stop
			// or Write, which all use buff without a null check.
			try
			{
				// 使用するデバイスを作成する
				device = new Microsoft.DirectX.DirectSound.Device(deviceInfo);
				// 優先権モードを設定する
				device.SetCooperativeLevel(ctrl, CooperativeLevel.Priority);
				// データ作成
				BufferDescription dsbDesc = new BufferDescription()
				{
					Format = format,						// 使用するフォーマット
					BufferBytes = format.AverageBytesPerSecond,	// データサイズ
					Flags = BufferDescriptionFlags.GlobalFocus |
							BufferDescriptionFlags.GetCurrentPosition2 |
							BufferDescriptionFlags.ControlPositionNotify
				};
				// すでにバッファを使用している場合
				if (buff != null)
				{
					// 停止
					buff.Stop();
					// 破棄する
					buff.Dispose();
					// 空にする
					buff = null;
                }
				// バッファを作る
				buff = new SecondaryBuffer(dsbDesc, device);

				// Notifications are registered only after the new buffer exists, because each
				// Notify object is bound to that buffer.
				this.SetNotify(handle, notifyDiv);

				IsOpen = true;
			}
			catch(Exception e)
			{
				// Errors are logged and not rethrown; a device left half-created by a failed step
				// stays assigned until Close.
				Extensions.TraceLog(this, e);
				IsOpen = false;
			}
		}

		/// <summary>
		/// デバイスを閉じる
		/// </summary>
		private void Close()
		{
			// バッファを解放
			if (buff != null)
			{
				// 停止
				buff.Stop();
				// 破棄する
				buff.Dispose();
				// 空にする
				buff = null;
			}
			// 再生位置通知を解放
			if (notify != null && notify.Count > 0)
			{
				// Notify objects are disposed before the device so that nothing is left referring
				// to a released device.
				for (int i = 0; i < notify.Count; i++)
				{
					notify[i].Dispose();
					notify[i] = null;
				}
				notify.Clear();
			}
			// デバイスを解放
			if (device != null)
			{
				device.Dispose();
				device = null;
			}

			IsOpen = false;
		}

		/// <summary>
		/// 再生位置通知を設定する
		/// </summary>
		/// <param name="handle">再生位置通知ハンドラ</param>
		/// <param name="notifyDiv">分割値</param>
		private void SetNotify(Microsoft.Win32.SafeHandles.SafeWaitHandle handle, int notifyDiv)
		{
			// バッファの通知位置を決める
			BufferPositionNotify[] bpn = new BufferPositionNotify[notifyDiv];
			for (int i = 0; i < bpn.Length; i++)
			{
				bpn[i].EventNotifyHandle = handle.DangerousGetHandle();
				// Notify offsets split the buffer evenly and mark the last byte of each part; with
				// 48000 bytes and notifyDiv 4 they are 11999, 23999, 35999 and 47999. Integer
				// division leaves any remainder bytes past the last offset.
				bpn[i].Offset = buff.Caps.BufferBytes / bpn.Length * (i + 1) - 1;
			}

			// バッファに通知位置を登録する
			// ※再生位置通知
			Notify n = new Notify(buff);
			n.SetNotificationPositions(bpn);
			notify.Add(n);
		}

		/// <summary>
		/// 再生
		/// </summary>
		public void Play()
		{
			lock (syncLock)
			{
				// Looping plays the whole buffer repeatedly from offset 0, so the handle fires at
				// every notify offset on each pass until Stop.
				buff.Play(0, BufferPlayFlags.Looping);
			}
		}

		/// <summary>
		/// ポーズ
		/// </summary>
		public void Stop()
		{
			lock (syncLock)
			{
				buff.Stop();
			}
		}

		/// <summary>
		/// 再生位置の巻き戻し
		/// </summary>
		public void ResetPosition()
		{
			lock (syncLock)
			{
				// Resetting both the tracked write position and the play cursor keeps the next
				// Write at the point playback restarts from.
				this.Position = 0;
				buff.SetCurrentPosition(0);
			}
		}

		/// <summary>
		/// データの書き込み
		/// </summary>
		/// <param name="data">データ</param>
		public void Write(Byte[] data, int len)
		{
			lock (syncLock)
			{
				// データを渡して、バッファを更新
				buff.Write(Position, data, LockFlag.None);
				// 更新位置調整
				Position += len;
				// 上限を超えたら
				if (Position >= this.BufferSize)
				{
					// Position goes back to 0 instead of carrying the overshoot, so callers should
					// write in pieces that divide BufferSize evenly to keep the wrap aligned.
					Position = 0;
				}
			}
		}

		/// <summary>
		/// バッファの総サイズを取得する
		/// </summary>
		public int BufferSize
		{
			get
			{
				return buff.Caps.BufferBytes;
			}
		}

		/// <summary>
		/// バッファの書込み位置
		/// </summary>
		public int Position { get; set; }

		/// <summary>
		/// 破棄する
		/// </summary>
		public void Dispose()
		{
			lock (syncLock)
			{
				this.Close();
				// The handle is not closed here; it belongs to the caller and is only released
				// from this object.
				handle = null;
			}
		}
	}
	#endregion
}
