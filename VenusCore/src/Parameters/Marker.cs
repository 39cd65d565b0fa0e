/*
 * Observable marker data, made up of a selected range, a marker type, a comment and a voice memo
 * path, with Clone making an independent copy.
 */
using Microsoft.Practices.Prism.ViewModel;
using System;
using System.Windows;

namespace VenusCore.Gears.Parameters {
	/// <summary>
	/// マーカー名が取得できないため、マーカーを区別するために作成
	/// </summary>
	public class Marker : NotificationObject, ICloneable {

		private SelectRange selectRange;
		public SelectRange SelectRange {
			get { return selectRange; }
			set {
				selectRange = value;
				RaisePropertyChanged(() => this.SelectRange);
			}
		}
		private MarkerType type;
		public MarkerType Type {
			get { return type; }
			set {
				type = value;
				RaisePropertyChanged(() => Type);
			}
		}
		/// <summary>
		/// ExcelTextなどに出力するマーカーのコメント
		/// </summary>
		private string comment;
		public string Comment {
			get {
				return comment;
			}
			set {
				// Comment notifies only on a real change, while SelectRange and Type notify on
				// every set and VoiceMemoFilePath never notifies.
				if (comment != value) {
					comment = value;
					RaisePropertyChanged(() => Comment);
				}
			}
		}

		/// <summary>
		/// 音声メモファイルのパス
		/// 映像解析時にセットされる
		/// 値が空でない場合は、音声メモが存在するので、音声メモを書き込む必要がある
		/// </summary>
		public string VoiceMemoFilePath { get; set; }

		/// <summary>
		/// 複製
		/// </summary>
		/// <returns></returns>
		public object Clone() {
			// The copy goes through the property setters, so the new marker raises change events
			// before anything can subscribe.
			return new Marker() {
				SelectRange = new SelectRange(this.SelectRange.Start, this.SelectRange.End),
				Type = this.Type,
				Comment = this.Comment,
				VoiceMemoFilePath = this.VoiceMemoFilePath
			};
		}
	}

}
