/*
 * Probes the HASP key for two feature IDs, reads a file from each feature that logs in, and
 * reduces the outcome to one of four modes that is sent to the ModeManager. The constructor drives
 * everything: it fills the feature list, calls IsViewerMode (which runs As70Mode and stores its
 * result in _curentHaspMode), then SetModeManager reads that stored mode. Callers share one
 * instance through Instance() and read IsHaspKey, which is false only when neither feature passed
 * every check.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Aladdin.HASP;

namespace VenusCommon
{
    /// <summary>
    /// HASPキー情報取得クラス
    /// </summary>
    public class HaspInfo
    {

        #region メンバ

        /// <summary>
        /// Passed to every Login call in As70Mode, so the same vendor code is used for both
        /// features.
        /// </summary>
        private const string vendorCodeString = "HASP_VENDOR_CODE_PLACEHOLDER";

        /// <summary>HASPキー動作モード(ProtectionCode.cs参照)</summary>
        private enum HaspMode
        {
            /// <summary>
            /// AS70 and GVOnly are cast to int and used directly as HASP feature IDs; AS70GV and
            /// Viewer are only ever results and are never probed.
            /// </summary>
            AS70 = 10,
            GVOnly = 12,
            AS70GV = 13,
            Viewer = 0
        }

        // HASPキー有無
        private bool HaspKey = false;
        // HASPフィーチャーIDリスト
        private List<HaspMode> _LstFeatureId = null;
        // 現在のHASPモード
        private HaspMode _curentHaspMode = HaspMode.AS70GV;
        #endregion

        #region コンストラクタ

        /// <summary>コンストラクタ</summary>
        private HaspInfo()
        {
            // Only these two features are probed, and each sets its own flag, so their order does
            // not change the result.
            _LstFeatureId = new List<HaspMode>();
            _LstFeatureId.Add(HaspMode.AS70);
            _LstFeatureId.Add(HaspMode.GVOnly);

            // This call must come before SetModeManager because it is what assigns
            // _curentHaspMode; without it the field's default AS70GV would be sent.
            HaspKey = !IsViewerMode();

            SetModeManager();
        }

        private void SetModeManager()
        {
            VenusCore.Gears.ModeManager.AS70ModeType t = VenusCore.Gears.ModeManager.AS70ModeType.Normal;
            // Viewer maps to Normal just like AS70, so the ModeManager cannot tell them apart;
            // that difference survives only in IsHaspKey.
            switch (_curentHaspMode)
            {
                case HaspMode.AS70:
                    t = VenusCore.Gears.ModeManager.AS70ModeType.Normal;
                    break;
                case HaspMode.GVOnly:
                    t = VenusCore.Gears.ModeManager.AS70ModeType.GVOnly;
                    break;
                case HaspMode.AS70GV:
                    t = VenusCore.Gears.ModeManager.AS70ModeType.AS70GV;
                    break;
                case HaspMode.Viewer:
                    t = VenusCore.Gears.ModeManager.AS70ModeType.Normal;
                    break;
                default:
                    throw new Exception();
            }

            // mode manager
            VenusCore.Gears.ModeManager.ModeManager modeMgr = VenusCore.Gears.ModeManager.ModeManager.New();
            modeMgr.SetMode(t);
        }


        /// <summary>
        /// 生成
        /// </summary>
        /// <returns>インスタンス</returns>
        public static HaspInfo Instance()
        {
            // The static field initializer already builds _Instance when the type initializes, so
            // this check normally finds it set.
            if (_Instance == null)
            {
                _Instance = new HaspInfo();
            }
            return (_Instance);
        }
        #endregion


        #region プロパティ
        /// <summary>HASPキー有無取得</summary>
        public bool IsHaspKey
        {
            get
            {
                return (HaspKey);
            }
            // Setting this overrides the probed result only; it does not re-run the probe or
            // change the mode already sent to the ModeManager.
            set
            {
                HaspKey = value;
            }
        }
        #endregion

        #region プライベートメソッド

        /// <summary>As70 or AsPlus で viewerモード か</summary>
        /// <returns>判定結果 viewerの時true</returns>
        private bool IsViewerMode()
        {
            _curentHaspMode = As70Mode();
            if (_curentHaspMode == HaspMode.Viewer)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>As70モードの取得</summary>
        /// <returns>HASPモード</returns>
        private HaspMode As70Mode()
        {
            HaspFeature feature = new HaspFeature();
            Hasp hasp = null;

            HaspStatus hsp = HaspStatus.UnknownError;

            bool isAS70Mode = false;
            bool IsGV = false;

            // Each feature gets its own Hasp session, so a failure on one feature only leaves that
            // feature's flag false.
            foreach (HaspMode featureId in _LstFeatureId)
            {
                // フィーチャー生成
                feature = HaspFeature.FromFeature((int)featureId);
                // ハスプ生成
                hasp = new Hasp(feature);
                // ログイン
                hsp = hasp.Login(vendorCodeString);
                // A session whose login failed is still logged out before moving to the next
                // feature.
                if (hsp != HaspStatus.StatusOk)
                {
                    // ログアウト
                    hasp.Logout();
                }
                else
                {
                    // ハスプアクセスコード
                    int hkey = 65525;

                    // ハスプファイル
                    HaspFile haspFile = null;
                    int length;
                    // Every continue inside this try still runs the finally block, so each session
                    // that logged in is logged out before the next feature is tried.
                    try
                    {
                        if (hsp == HaspStatus.StatusOk)
                        {
                            // ハスプファイル取得
                            haspFile = hasp.GetFile((HaspFileId)hkey);
                            if (haspFile.IsLoggedIn() == false)
                            {
                                VenusCore.Gears.Extensions.TraceLog(this, "Login Error");
                                continue;
                            }
                            // ハスプファイルのサイズを調べる
                            length = 0;
                            hsp = haspFile.FileSize(ref length);
                            if (hsp != HaspStatus.StatusOk)
                            {
                                VenusCore.Gears.Extensions.TraceLog(this, hsp.ToString());
                                continue;
                            }
                            // データ用のバッファを作る
                            byte[] data = new byte[length];
                            // ファイルを読み込む
                            hsp = haspFile.Read(data, 0, data.Length);
                            if (hsp != HaspStatus.StatusOk)
                            {
                                VenusCore.Gears.Extensions.TraceLog(this, hsp.ToString());
                                continue;
                            }
                            // The file bytes are decoded as ASCII, and the feature passes only if
                            // the text contains "AS-70" somewhere in it.
                            string hname = Encoding.ASCII.GetString(data);
                            if (hname.IndexOf("AS-70") < 0)
                            {
                                VenusCore.Gears.Extensions.TraceLog(this, "AS-70 Not Found");
                                continue;
                            }
                            VenusCore.Gears.Extensions.TraceLog(this, "HASP OK");

                            // Reaching here means login, file open, size, read and text check all
                            // succeeded for this feature.
                            if (featureId == HaspMode.AS70)
                            {
                                isAS70Mode = true;
                            }
                            else if (featureId == HaspMode.GVOnly)
                            {
                                IsGV = true;
                            }
                        }
                        else
                        {
                            VenusCore.Gears.Extensions.TraceLog(this, hsp.ToString());
                            continue;
                        }
                    }
                    finally
                    {
                        // ハスプログアウト
                        hsp = hasp.Logout();
                    }
                }
            }

            HaspMode curHasp;
            // For example, if the AS70 feature passes but the GVOnly login fails, isAS70Mode is
            // true and IsGV false, giving AS70; if neither passes, the result is Viewer and
            // HaspKey ends up false.
            if (isAS70Mode && IsGV)
            {
                curHasp = HaspMode.AS70GV;
            }
            else if (isAS70Mode)
            {
                curHasp = HaspMode.AS70;
            }
            else if (IsGV)
            {
                curHasp = HaspMode.GVOnly;
            }
            else
            {
                curHasp = HaspMode.Viewer;
            }

            return curHasp;
        }
        #endregion


        #region インスタンス
        /// <summary>インスタンス</summary>
        private static HaspInfo _Instance = new HaspInfo();
        #endregion
    }
}
