/*
 * Builds and maintains a folder tree on demand. PopulateRoot adds a desktop root with a MyComputer
 * child. PopulateChildFolders fills a node's children from disk, with drives under MyComputer and
 * subfolders elsewhere. RenameNodeLabel renames the folder behind an edited node, and
 * SelectPathInTree walks a path down the tree, populating each step, to select the target. Node
 * keys and each folder node's DirectoryInfo Tag are the shared state: "MyComputer" names the
 * computer node, lowercased roots name drives, and folder paths get a "Desktop" prefix outside the
 * MyComputer branch; PopulateRoot must run first because it sets the keys the other methods read.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using VenusCommon.Controllers;
using VenusCore.FileReader;
using Infragistics.Win.UltraWinListView;
using Infragistics.Win.UltraWinTree;

namespace VenusDialogController
{
	/// <summary>
	/// ディレクトリ一覧を管理するクラスです。
	/// </summary>
	public class NavigationManager
	{
		private XMLFileRead        m_xml                = new XMLFileRead();
		/// <summary>
		/// Read once from the shared settings when the instance is created and passed to
		/// GetXMLString for both captions.
		/// </summary>
		private bool               m_IsJapanease        = VenusSettingData.GetInstance().IsJapanease;

		private FileSystemSupport  _fileSystemSupport;
		private IconManager        _iconManager;
		private Form               _form;
		private string             pathLoad             = "";

		// キャプション
		private string m_CaptionStringDesktop = string.Empty;
		/// <summary>
		/// These are the texts of the two top nodes; IsDirectDesktopNode also joins them to
		/// recognise the MyComputer branch by FullPath.
		/// </summary>
		private string m_CaptionStringMyComputer = string.Empty;

		/// <summary>
		/// ファイルシステムのサポートクラス
		/// </summary>
		public FileSystemSupport FileSystemSupport
		{
			get
			{
				if (_fileSystemSupport == null)
				{
					_fileSystemSupport = new FileSystemSupport();
				}
				return _fileSystemSupport;
			}
		}

		/// <summary>
		/// オープンファイルのフォーム
		/// </summary>
		public Form OpenForm
		{
			get { return _form; }
			set { _form = value; }
		}

		/// <summary>
		/// アイコンのマネージャクラス
		/// </summary>
		public IconManager IconManager
		{
			get
			{
				if (_iconManager == null)
				{
					// Created on first use with whatever form is set at that moment; setting
					// OpenForm afterwards does not reach an existing IconManager.
					_iconManager = new IconManager(_form);
				}
				return _iconManager;
			}
		}

		/// <summary>
		/// デスクトップのノードキー
		/// </summary>
		public string  DesktopNodeKey {get; private set;}

		/// <summary>
		/// マイコンピュータのノードキー
		/// </summary>
		public string  MyComputerNodeKey { get; private set; }

		/// <summary>
		/// ツリーにノードを作成したデリゲートのイベントです。
		/// </summary>
		public event Action<UltraTreeNode> CreatedNode;

		/// <summary>
		/// NavigationManagerクラスのインスタンスを初期化します。
		/// </summary>
		public NavigationManager()
		{
			m_CaptionStringDesktop = m_xml.GetXMLString( "TreeDesktopCaption", m_IsJapanease );
			m_CaptionStringMyComputer = m_xml.GetXMLString( "TreeMyComputerCaption", m_IsJapanease );
		}

		/// <summary>
		/// ③ツリービューのアイコン準備
		/// </summary>
		/// <param name="treeFolders"></param>
		public void PopulateRoot(UltraTree treeFolders)
		{
			string desktopPath = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
			// The desktop key is the literal prefix plus the desktop folder path, the same form
			// that folder nodes outside the MyComputer branch receive.
			DesktopNodeKey = "Desktop" + desktopPath;
			UltraTreeNode display = treeFolders.Nodes.Add(DesktopNodeKey, m_CaptionStringDesktop);
			display.Override.NodeAppearance.Image = this.IconManager.GetBitmap(IconName.Desktop);
			display.Override.ExpandedNodeAppearance.Image = this.IconManager.GetBitmap(IconName.Desktop);
			display.Tag = new DirectoryInfo(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory));

			// MyComputer gets no Tag, so PopulateChildFolders recognises it by key rather than by
			// DirectoryInfo.
			MyComputerNodeKey = "MyComputer";
			UltraTreeNode myComputerNode = display.Nodes.Add(MyComputerNodeKey, m_CaptionStringMyComputer);
			myComputerNode.Override.NodeAppearance.Image = this.IconManager.GetBitmap(IconName.MyComputer);
			myComputerNode.Override.ExpandedNodeAppearance.Image = this.IconManager.GetBitmap(IconName.MyComputer);

			// Tree-wide defaults: nodes without their own image override, such as ordinary
			// folders, show the small closed and open folder icons.
			treeFolders.Override.NodeAppearance.Image = this.IconManager.GetBitmap(IconName.FolderSmall);
			treeFolders.Override.ExpandedNodeAppearance.Image = this.IconManager.GetBitmap(IconName.FolderOpenSmall);
		}

		/// <summary>
		/// ④ツリービューの子供のディレクトリの生成
		/// </summary>
		/// <param name="node"></param>
		public void PopulateChildFolders(UltraTreeNode node)
		{
			// Only the MyComputer node or a node tagged with a DirectoryInfo is populated; any
			// other node is left untouched.
			DirectoryInfo nodeDirInfo = node != null ? node.Tag as DirectoryInfo : null;
			if (node.Key == "MyComputer" || nodeDirInfo != null)
			{
				if (node.Key != "MyComputer")
				{
					DirectoryInfo[] directories = FileSystemSupport.GetDirectories(node);
					// Children are rebuilt only when the folder count on disk differs from the
					// count of folder nodes (the MyComputer node left out), so a rename with no
					// change in count is not picked up here.
					if (node.HasNodes && directories.Length == node.Nodes.Count - (node.Nodes.Exists("MyComputer") ? 1 : 0))
					{
						return;
					}
					// The MyComputer node lives under the desktop root, so it is kept across the
					// rebuild and re-added first.
					UltraTreeNode myComputerNode = null;
					if (node.Nodes.Exists("MyComputer"))
					{
						myComputerNode = node.Nodes["MyComputer"];
						node.Nodes.Clear();
						node.Nodes.Add(myComputerNode);
					}
					else
					{
						node.Nodes.Clear();
					}

					if (directories != null && directories.Length > 0)
					{
						// When true, each child key gets the "Desktop" prefix, so one folder can
						// have a node under the desktop root and another under a drive with
						// distinct keys.
						bool isDirectDesktopNode = IsDirectDesktopNode(node);
						for (int i = 0; i < directories.Length; i++)
						{
							DirectoryInfo di = directories[i];
							string key = di.FullName;
							if (isDirectDesktopNode)
							{
								key = "Desktop" + key;
							}
							UltraTreeNode childNode = node.Nodes.Add(key, di.Name);
							// CreatedNode fires before the Tag is assigned, so handlers see the
							// child's key and text but not its DirectoryInfo.
							if (this.CreatedNode != null)
							{
								this.CreatedNode(childNode);
							}
							childNode.Tag = di;
						}
						// A non-root node pointing at the same directory as the root, such as the
						// desktop folder reached by its drive path, also refreshes the root; the
						// root's own key fails the first test, so the recursion stops there.
						DirectoryInfo rootDirInfo = node.RootNode.Tag as DirectoryInfo;
						DirectoryInfo currDirInfo = node.Tag as DirectoryInfo;
						if (node.Key != this.DesktopNodeKey && rootDirInfo != null && currDirInfo != null && rootDirInfo.FullName == currDirInfo.FullName)
						{
							this.PopulateChildFolders(node.RootNode);
							return;
						}
					}
				}
				else if (node.Key == "MyComputer")
				{
					// Drives are listed once; an already populated MyComputer node is not
					// refreshed.
					if (node.HasNodes)
					{
						return;
					}

					foreach (string drive in FileSystemSupport.GetLogicalDrives())
					{
						DriveType driveType = FileSystemSupport.GetDriveType(drive);

						if (driveType != DriveType.Unknown)
						{
							// A root such as C:\ is shown as (C:) after the drive type text.
							string driveDisplay = drive.Length >= 2 ? drive.Substring(0, 2) : drive;
							string text = $"{FileSystemSupport.GetDisplayString( driveType )} ({driveDisplay})";
							// The key is the lowercased root, e.g. c:\, which SelectPathInTree
							// rebuilds from a path's first element plus a backslash.
							UltraTreeNode child = node.Nodes.Add(drive.ToLower(), text);
							child.Tag = new DirectoryInfo(drive);
							Bitmap typeIcon = null;
							switch (driveType)
							{
								case DriveType.CDRom:
									typeIcon = this.IconManager.GetBitmap(IconName.CDRom);
									break;
								case DriveType.Fixed:
									typeIcon = this.IconManager.GetBitmap(IconName.LocalDisc);
									break;
								case DriveType.Remote:
									typeIcon = this.IconManager.GetBitmap(IconName.NetworkDrive);
									break;
								case DriveType.Removable:
									typeIcon = this.IconManager.GetBitmap(IconName.RemovableDrive);
									break;
								// Other drive types keep the tree's default folder icon.
								default:
									break;
							}

							if (typeIcon != null)
							{
								child.Override.NodeAppearance.Image = typeIcon;
								child.Override.ExpandedNodeAppearance.Image = typeIcon;
							}
						}
					}
				}
			}
		}

		/// <summary>
		///	表示モードから使用するフォルダアイコンを取得します。
		/// </summary>
		/// <param name="view"></param>
		/// <returns></returns>
		public Bitmap GetFolderIcon(UltraListViewStyle view)
		{
			// SmallIcon and List use the small folder, LargeIcon the medium one, and every other
			// style the large one.
			switch ( view )
			{
				case UltraListViewStyle.SmallIcon:
				case UltraListViewStyle.List:
					return this.IconManager.GetBitmap(IconName.FolderSmall);
				case UltraListViewStyle.LargeIcon:
					return this.IconManager.GetBitmap(IconName.FolderMedium); // そもそもユーザー任意のアイコンなので、多少サイズ小さくても良い。
				default:
					return this.IconManager.GetBitmap(IconName.FolderLarge);
			}
		}

		/// <summary>
		/// True when the node's FullPath does not start with the desktop caption, a backslash and
		/// the MyComputer caption, case-insensitively; the desktop root itself and its direct
		/// folders return true.
		/// </summary>
		private bool IsDirectDesktopNode(UltraTreeNode node)
		{
			string desktopFolderName = m_CaptionStringDesktop + "\\" + m_CaptionStringMyComputer; // デスクトップ/マイコンピュータ
			return !node.FullPath.ToLower().StartsWith(desktopFolderName.ToLower());
		}

		/// <summary>
		/// ラベルを変更するメソッドです。
		/// </summary>
		public bool RenameNodeLabel(string beforeNodeText, UltraTreeNode node)
		{
			// Returns true only after Directory.Move succeeds; an invalid name or any exception
			// before that restores the previous label.
			bool status = false;

			try
			{
				DirectoryInfo fileInfo = node.Tag as DirectoryInfo;
				if (fileInfo == null)
				{
					return status;
				}
				string sourcePath = fileInfo.FullName;
				string afterText = node.Text;
				char[] invaliChars = System.IO.Path.GetInvalidFileNameChars();
				// A name containing any invalid file-name character reverts the label without
				// touching the disk.
				if (invaliChars.Any( c => afterText.Contains( c ) ))
				{
					node.Text = beforeNodeText;
					return status;
				}
				string destPath = "";
				// The new path is the old one with its last segment replaced: C:\a\old split into
				// C:, a and old becomes C:\a\new.
				string[] sourcePaths = sourcePath.Split('\\');
				if (beforeNodeText != afterText)
				{
					for (int i = 0; i < sourcePaths.Length; i++)
					{
						if (i < sourcePaths.Length - 1)
						{
							if (0 == destPath.Length)
							{
								destPath += sourcePaths[i];
							}
							else
							{
								destPath += @"\" + sourcePaths[i];
							}
						}
						else
						{
							if (0 == destPath.Length)
							{
								destPath += afterText;
							}
							else
							{
								destPath += @"\" + afterText;
							}
						}
					}
					// An unchanged label or the same resulting path leaves the disk alone and
					// returns false.
					if (sourcePath != destPath)
					{
						if (Directory.Exists(sourcePath))
						{
							Directory.Move(sourcePath, destPath);
							// The key is rebuilt with the same prefix rule PopulateChildFolders
							// uses, so later lookups by path still find the node.
							if (IsDirectDesktopNode(node))
							{
								node.Key = "Desktop" + destPath;
							}
							else
							{
								node.Key = destPath;
							}
							DirectoryInfo modifiedFileInfo = new DirectoryInfo(destPath);
							node.Tag = modifiedFileInfo;
							status = true;
							// Children keyed by the old path are dropped; after Clear, HasNodes is
							// false, so PopulateChildFolders always rebuilds from the new
							// location.
							if (node.HasNodes)
							{
								node.Nodes.Clear();
								this.PopulateChildFolders(node);
							}
						}
					}
				}
			}
			catch
			{
				// Once status is true, an exception while repopulating keeps the new label and the
				// method still returns true.
				if (!status)
				{
					node.Text = beforeNodeText;
				}
			}
			return status;
		}

		/// <summary>
		///	同一階層以下のフォルダを選択しているとき、そのフォルダを選択する。
		/// </summary>
		/// <param name="treeFolders"></param>
		/// <param name="path"></param>
		public bool SelectPathInTree( UltraTree treeFolders, string path )
		{
			// Whether the desktop form of the key is used depends on the currently selected node,
			// not on the path passed in.
			bool isUnderDesktop = false;
			string searchpathLower = path;

			if ( treeFolders.SelectedNodes.Count > 0 )
			{
				isUnderDesktop = IsDirectDesktopNode(treeFolders.SelectedNodes[0]);
			}
			if (isUnderDesktop)
			{
				// ノードのキーと同様に矯正する。
				searchpathLower = "Desktop" + searchpathLower;
			}
			if (isUnderDesktop)
			{
				UltraTreeNode activeNode = treeFolders.ActiveNode;
				if ( !activeNode.Expanded )
				{
					activeNode.Expanded = true;
				}
			}
			// 指定したルートノードがそもそも表示されている場合
			UltraTreeNode currentNode = treeFolders.GetNodeByKey( searchpathLower.ToLower() );
			if ( currentNode != null )
			{
				currentNode.Selected = true;
				currentNode.BringIntoView();
				return true;
			}

			// ルートノードが見つからない場合、ルートノードが "マイコンピュータ" の配下にあるものとして
			// 処理する。

			// ルートノードキーから検索対象までのディレクトリパス配列
			string[] pathElements = null;
			if ( isUnderDesktop )
			{
				if (treeFolders.TopNode != null)
				{
					// [0] : "Desktop"(DesktopNodeKeyの先頭"Desktop"のこと)
					// [1] : "Desktop配下のパス"
					// [y] : "直下のパス"
					string stringTarget = searchpathLower.Replace( DesktopNodeKey + "\\", "" );
					var lstElements = new System.Collections.Generic.List<String>();
					lstElements.Add( DesktopNodeKey );
					lstElements.AddRange( stringTarget.Split( new char[] { char.Parse( "\\" ) }, 100 ) );
					pathElements = lstElements.ToArray();
				}
			}
			else
			{
				// The count of 100 caps the split at 100 elements; the last element keeps any
				// remaining backslashes.
				pathElements = searchpathLower.Split( new char[] { char.Parse( "\\" ) }, 100 );
			}

			// 作成されているリMyComputerノードを取得しコンテンツを更新する。
			UltraTreeNode myComputerNode = treeFolders.GetNodeByKey("MyComputer");
			// Drive nodes are made sure of first, because the walk starts from a drive key.
			this.PopulateChildFolders( myComputerNode );
			// 渡されたパスの先頭はドライブ文字列とみなす
			string node = isUnderDesktop ? pathElements[0].ToLower() : pathElements[0].ToLower() + "\\";
			UltraTreeNode currentNode2 = treeFolders.GetNodeByKey( node );
			if ( currentNode2 == null )
			{
				return false;
			}

			// 渡されたパス配列を後ろから辿って存在するノードを選択する
			// 選択後、選択した配下ノードのディレクトリ内容を走査し、要求されたパスに
			// 合致するディレクトリをインスタンス化する
			string node2 = pathElements[0];
			// Each step populates the current node, then looks up the next cumulative path, e.g.
			// C:\a and then C:\a\b, lowercased.
			for ( int i = 1; i < pathElements.Length; i++ )
			{
				this.PopulateChildFolders( currentNode2 );
				node2 = node2 + "\\" + pathElements[i];
				currentNode2 = treeFolders.GetNodeByKey( node2.ToLower() );
				// If populating did not create the step's node, the selected node's folders on
				// disk are searched for that path, and a match is added under the selected node
				// with the lowercased key.
				if ( currentNode2 == null && treeFolders.SelectedNodes.Count > 0 )
				{
					DirectoryInfo[] deskTopDirectoryCollection = this.FileSystemSupport.GetDirectories( treeFolders.SelectedNodes[ 0 ] );
					string target = node2;
					if ( isUnderDesktop )
					{
						// The "Desktop" prefix is stripped so the step can be compared with real
						// directory paths.
						target = target.Substring("Desktop".Length);
					}
					for ( int j = 0; j < deskTopDirectoryCollection.Length; j++ )
					{
						if ( deskTopDirectoryCollection[ j ].FullName.ToLower() == target.ToLower() )
						{
							UltraTreeNode child = treeFolders.SelectedNodes[ 0 ].Nodes.Add( node2.ToLower(), deskTopDirectoryCollection[ j ].Name );
							child.Tag = deskTopDirectoryCollection[ j ];
							break;
						}
					}
					currentNode2 = treeFolders.GetNodeByKey( node2.ToLower() );
				}
				if ( currentNode2 == null )
				{
					// The walk stops at the first segment that cannot be resolved; the final
					// lookup below then decides the result.
					break;
				}
			}
			if ( isUnderDesktop )
			{
				UltraTreeNode activeNode = treeFolders.ActiveNode;
				if ( !activeNode.Expanded )
				{
					activeNode.Expanded = true;
				}
			}
			// Success is judged only by whether the full target key now exists.
			currentNode = treeFolders.GetNodeByKey( searchpathLower.ToLower() );
			if ( currentNode != null )
			{
				currentNode.Selected = true;
				currentNode.BringIntoView();
				return true;
			}
			return false;
		}
	}
}
