/*
 * Turns enum members into text read through an XMLFileRead lookup. Each lookup key is
 * RESOURCE_BASIC, an underscore and the member name, so RESOURCE_0006.PARAMETER.PLAY is read under
 * RESOURCE_BASIC_PLAY. The outer ResourceControl is a lazily created single instance: it checks an
 * arbitrary int-backed enum type and value before looking one member up, and it can list every
 * member of any enum. Each nested RESOURCE_ class pairs one PARAMETER enum with typed GetValue
 * overloads and a GetValueList, all built on static helpers inherited from RESOURCE_BASIC. Because
 * the key leaves out the class name, members with the same name in different classes read the same
 * key, and every lookup also writes that key to the console. Lists pair the i-th entry of
 * Enum.GetValues with the i-th entry of Enum.GetNames, both sorted by unsigned value, so they
 * follow value order rather than declaration order.
 */
using VenusCommon.Controllers;
using VenusCore.FileReader;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VenusCommon.Project {

    /// <summary>
    /// リソースコントロールクラス
    /// </summary>
    public class ResourceControl {

        #region クラス名関係
        /// <summary>定数:クラス名</summary>
        protected const string CLASS_NAME = "RESOURCE_BASIC";
        
        /// <summary>定数:キー区切り文字</summary>
        protected const string KEY_DELIMITER = "_";
        #endregion

        /// <summary>
        /// リソースのインスタンス
        /// </summary>
        private static ResourceControl instance;        
        /// <summary>
        /// リソースのインスタンスを取得する
        /// </summary>
        public static ResourceControl Instance
        {
            // The constructor is private, so this getter is the only way to obtain a
            // ResourceControl. Every caller therefore shares the one m_xml reader and the
            // isJapanease flag captured when that object was built.
            get
            {
                // instance starts as null, so the first read of Instance takes this branch; every
                // later read skips it and returns the stored object.
                if (instance == null)
                {
                    // Constructing the object runs the field initializers. They create the
                    // XMLFileRead reader and copy the current IsJapanease setting into
                    // isJapanease. Because a bool is copied by value, a setting changed after this
                    // point does not reach the existing object.
                    instance = new ResourceControl();
                }
                // The nested RESOURCE_ classes are not obtained through this property and do not
                // use this object's reader or flag; they read through the static reader declared
                // in RESOURCE_BASIC.
                return instance;
            }
        }

        #region フィールド
        /// <summary>
        /// リソースxmlアクセス用
        /// </summary>
        private XMLFileRead m_xml = new XMLFileRead();
        /// <summary>
        /// 日本語リソースかどうか
        /// </summary>
        private bool isJapanease = VenusSettingData.GetInstance().IsJapanease;
        #endregion

        /// <summary>
        /// リソースコントロールのコンストラクタ
        /// </summary>
        private ResourceControl()
        {          
        }

        #region メソッド

        /// <summary>
        /// 値取得メソッド
        /// </summary>
        /// <param name="enumType">値を判定するEnum全体</param>
        /// <param name="value">enum値</param>
        /// <returns>リソース-文字列</returns>
        public string GetValue(Type enumType, int value)
        {
            // null is the result for every input rejected below. By contrast, the nested classes'
            // GetValue(int) returns string.Empty for a key that matches no member, so callers of
            // both must handle two different "not found" values.
            string sValue = null;
            //enumクラスかどうか
            if (!enumType.IsEnum) return sValue;

            //値.enumの値
            int iValue = value;
            // 基底型を調べる
            System.Type baseType = System.Enum.GetUnderlyingType(enumType);
            // Only int-backed enums pass, because the values are later viewed as int[]. An enum
            // declared with a byte or long base returns null here before any cast is tried. Every
            // PARAMETER enum in this file omits a base type and so is int-backed.
            if (baseType != typeof(int))
            {
                // Returning early here keeps the int[] cast below from ever seeing an enum of
                // another width.
                return sValue;
            }
            // IsDefined() にそのまま引数を渡すと例外が発生する
            object intValue = iValue;
            // 値が定義されているかどうかを調べる
            if (!System.Enum.IsDefined(enumType, intValue))
            {
                // A value with no member, such as 2 for RESOURCE_0208.PARAMETER whose members are
                // 0, 1 and 3, returns null without touching the XML reader or the console.
                return sValue;
            }
            
            // 型変換する
            int[] sarryData = (int[])(object)System.Enum.GetValues(enumType);
            // Enum 名を取得
            string name = System.Enum.GetName(enumType, intValue);

            // By now value is known to be in sarryData, so the protected overload finds it. It
            // then looks up RESOURCE_BASIC_ plus name through this instance's GetLocationStr,
            // which passes isJapanease. For typeof(RESOURCE_0006.PARAMETER) and 2 the name is PLAY
            // and the key is RESOURCE_BASIC_PLAY.
            sValue = this.GetValue(iValue, sarryData, name);

            // The string comes back exactly as the reader returned it; what the reader yields for
            // a key absent from its XML is decided inside XMLFileRead.
            return sValue;
        }

        /// <summary>
        /// リソース文字列を取得する
        /// </summary>
        /// <param name="Key">キー</param>
        /// <returns>Keyの格納されているリソース文字列</returns>
        protected string GetLocationStr(string Key)
        {
            // The string.Empty start value is always overwritten by the reader's result on the
            // next statement, so it is never the returned value.
            string bufSt = string.Empty;

            // Passes the isJapanease flag captured at construction as the second argument, so
            // every lookup through this instance uses that same setting.
            bufSt = m_xml.GetXMLString(Key, isJapanease);

            return bufSt;
        }


        #region キーと値のペアを生成する
        /// <summary>
        /// キーと値のペアを生成する
        /// </summary>
        /// <param name="Key">キー</param>
        /// <param name="Value">値</param>
        /// <returns>生成したKeyValuePair</returns>
        protected KeyValuePair<int, string> CreateValueListItem(int Key, string Value)
        {
            // Key carries the enum's int value and Value the looked-up string, which matches the
            // element type of the lists that GetValueList builds.
            KeyValuePair<int, string> restult = new KeyValuePair<int, string>(Key, Value);

            return restult;
        }
        #endregion

        /// <summary>
        /// 型から値のリストを取得する
        /// </summary>
        /// <param name="enumType">取得する型</param>
        /// <returns>取得した値のリスト</returns>
        public List<KeyValuePair<int, string>> GetValueList(Type enumType)
        {
            // Enum.GetValues and Enum.GetNames list members in the same order, ascending by
            // unsigned value, so index i of one matches index i of the other. Viewing the values
            // as int[] through object works only for enums with a 4-byte underlying type; a
            // long-backed enum makes the cast throw InvalidCastException. A non-enum type makes
            // Enum.GetValues throw ArgumentException. Unlike GetValue(Type, int), nothing here
            // turns bad input into null.
            return this.GetValueList((int[])(object)System.Enum.GetValues(enumType), System.Enum.GetNames(enumType));
        }

        /// <summary>
        /// 値を取得する
        /// </summary>
        /// <param name="Key">キー</param>
        /// <param name="SearchList">検索対象のenum</param>
        /// <param name="KeyName">resource取得時に使用するキー</param>
        /// <returns>Keyの文字列</returns>
        protected string GetValue(int Key, int[] SearchList, string KeyName)
        {
            // string.Empty is the result when Key is not in SearchList. That happens for any int
            // that is not a member value, for example 2 against RESOURCE_0208's values 0, 1 and 3.
            string rValue = string.Empty;

            // A linear search over the member values. The first match wins, so even a repeated
            // value in SearchList produces a single lookup.
            foreach (int value in SearchList)
            {
                // Only equality with a member value is tested; KeyName is not checked against Key.
                // Callers must therefore pass the name that belongs to Key. GetValueList pairs the
                // two by index, and the nested GetValue(int) methods get the name from
                // Enum.GetName.
                if (value == Key)
                {
                    // Writes the full key to standard output on every match. A GetValueList over n
                    // members therefore writes n lines, one per key.
                    System.Console.WriteLine(CLASS_NAME + KEY_DELIMITER + KeyName);
                    // The key is CLASS_NAME, an underscore, then KeyName. For example, KeyName
                    // MAXIMIZE gives RESOURCE_BASIC_MAXIMIZE; the enum's own type never appears in
                    // the key.
                    rValue = GetLocationStr(CLASS_NAME + KEY_DELIMITER + KeyName);
                    // Stopping at the first match limits each call to one console line and one
                    // reader call.
                    break;
                }
            }
            return rValue;
        }

        /// <summary>
        /// 値のリスト全体を取得する
        /// </summary>
        /// <param name="SearchList">検索対象のenum</param>
        /// <param name="KeyNameList">resource取得時に使用するキーリスト</param>
        /// <returns>取得した値のリスト</returns>
        protected List<KeyValuePair<int, string>> GetValueList(int[] SearchList, string[] KeyNameList)
        {
            // count walks KeyNameList in step with the foreach over SearchList, so the i-th value
            // is paired with the i-th name.
            int count = 0;

            // A new list is created on each call. An empty SearchList returns an empty list, not
            // null.
            List<KeyValuePair<int, string>> builder = new List<KeyValuePair<int, string>>();

            // Iteration follows SearchList, so when called from GetValueList(Type) the result
            // keeps the ascending unsigned order of Enum.GetValues.
            foreach (int value in SearchList)
            {
                // GetValue searches SearchList again for a value just taken from it, so the match
                // is certain. Each element reads RESOURCE_BASIC_ plus KeyNameList[count]. A
                // KeyNameList shorter than SearchList makes this index throw
                // IndexOutOfRangeException.
                builder.Add(this.CreateValueListItem(value, this.GetValue(value, SearchList, KeyNameList[count])));
                count++;
            }

            return builder;
        }

        #endregion

        #region 依存クラス

        #region リソースベース
        /// <summary>リソースベース</summary>
        public class RESOURCE_BASIC
        {
            /// <summary>定数:キー区切り文字</summary>
            protected const string KEY_DELIMITER = "_";

            /// <summary>定数:クラス名</summary>
            protected const string CLASS_NAME = "RESOURCE_BASIC";

            /// <summary>プロジェクトが常に連続測定してたかどうか</summary>
            public virtual bool IsEveryGraph { get { return false; } }
            /// <summary>保証機能参照して常に連続測定してたかどうか</summary>
            public virtual bool IsNeedAll { get { return false; } }
            /// <summary>測定を再開したプロジェクトかどうか</summary>
            public virtual bool IsResumeProject { get { return false; } }
            /// <summary>再開測定テンプレートを使用して測定したプロジェクトかどうか</summary>
            public virtual bool IsResumeTemplate { get { return false; } }
            /// <summary>測定を再開したプロジェクトかどうか</summary>
            public virtual bool IsResumeApp { get { return false; } }
            /// <summary>リソース文字列を取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>Keyの格納されているリソース文字列</returns>
            protected static string GetLocationStr(string Key)
            {
                // This method is static so the subclasses' static helpers can call it without an
                // instance. It reads through the static m_xml declared in RESOURCE_BASIC, which is
                // separate from the outer ResourceControl's reader.
                string bufSt = string.Empty;

                // No nested RESOURCE_ class defines its own GetLocationStr, so this one static
                // reader serves every lookup made through those classes.
                bufSt = m_xml.GetXMLString(Key, true);


                return bufSt;
            }

            #region キーと値のペアを生成する
            /// <summary>
            /// キーと値のペアを生成する
            /// </summary>
            /// <param name="Key">キー</param>
            /// <param name="Value">値</param>
            /// <returns>生成したKeyValuePair</returns>
            protected static KeyValuePair<int, string> CreateValueListItem(int Key, string Value)
            {
                // A static counterpart of the outer CreateValueListItem, so the static list helper
                // below and the subclasses can use it without an instance.
                KeyValuePair<int, string> restult = new KeyValuePair<int, string>(Key, Value);

                return restult;
            }
            #endregion

            /// <summary>
            /// 型から値のリストを取得する
            /// </summary>
            /// <param name="enumType">取得する型</param>
            /// <returns>取得した値のリスト</returns>
            public List<KeyValuePair<int, string>> GetValueList(Type enumType)
            {
                // This public instance method is inherited by every subclass and lists whatever
                // enum is passed, not the subclass's own PARAMETER. For example, an instance of
                // RESOURCE_0001 can list typeof(RESOURCE_0006.PARAMETER). The ordering and cast
                // rules are those of the outer GetValueList(Type).
                return GetValueList((int[])(object)System.Enum.GetValues(enumType), System.Enum.GetNames(enumType));
            }

            /// <summary>
            /// 値を取得する
            /// </summary>
            /// <param name="Key">キー</param>
            /// <param name="SearchList">検索対象のenum</param>
            /// <param name="KeyName">resource取得時に使用するキー</param>
            /// <returns>Keyの文字列</returns>
            protected static string GetValue(int Key, int[] SearchList, string KeyName)
            {
                // The static form of the outer lookup, called by each subclass's GetValue(int). It
                // returns string.Empty when Key matches no member.
                string rValue = string.Empty;

                // SearchList is the full value array of the subclass's PARAMETER, so the loop runs
                // at most once per member.
                foreach (int value in SearchList)
                {
                    // When a subclass passes Enum.GetName for an undefined Key, KeyName is null.
                    // Because no member equals that Key, the null never reaches the concatenation
                    // below.
                    if (value == Key)
                    {
                        // The console line carries the same key as the lookup, for example
                        // RESOURCE_BASIC_ON for an ON member, so the keys actually requested
                        // appear on standard output.
                        System.Console.WriteLine(CLASS_NAME + KEY_DELIMITER + KeyName);
                        // CLASS_NAME here is the base class's constant, not the subclass name. So
                        // OFF in RESOURCE_0105 and OFF in RESOURCE_0107 resolve to the identical
                        // key RESOURCE_BASIC_OFF and share one text.
                        rValue = GetLocationStr(CLASS_NAME + KEY_DELIMITER + KeyName);
                        break;
                    }
                }
                return rValue;
            }

            /// <summary>
            /// 値のリスト全体を取得する
            /// </summary>
            /// <param name="SearchList">検索対象のenum</param>
            /// <param name="KeyNameList">resource取得時に使用するキーリスト</param>
            /// <returns>取得した値のリスト</returns>
            protected static List<KeyValuePair<int, string>> GetValueList(int[] SearchList, string[] KeyNameList)
            {
                // count advances in step with the foreach, pairing SearchList[i] with
                // KeyNameList[i].
                int count = 0;

                // Each call builds a fresh list, so a caller may modify the result without
                // affecting later calls.
                List<KeyValuePair<int, string>> builder = new List<KeyValuePair<int, string>>();

                // The output order is SearchList's order, which for the subclasses is
                // Enum.GetValues order.
                foreach (int value in SearchList)
                {
                    // Each member costs one more pass over SearchList inside GetValue, one console
                    // line and one reader call. For the 13-member RESOURCE_0302 that is 13 lines
                    // and 13 reads.
                    builder.Add(CreateValueListItem(value, GetValue(value, SearchList, KeyNameList[count])));
                    count++;
                }


                return builder;
            }

            /// <summary>言語リソースを返す</summary>
            /// <param name="key">リソースのキー</param>
            /// <returns>リソース文字列</returns>
            protected static string GetlangString(string key)
            {
                // Builds the same RESOURCE_BASIC_ key as GetValue, so GetlangString("PLAY") and a
                // lookup of a PLAY member read the same entry. It also accepts names that are not
                // enum members, as RESOURCE_0612 does with LN.
                return GetLocationStr(RESOURCE_BASIC.CLASS_NAME + RESOURCE_BASIC.KEY_DELIMITER + key);
            }

            /// <summary>リソースxmlアクセス用</summary>
            private static XMLFileRead m_xml = new XMLFileRead();
            /// <summary>日本語リソースかどうか</summary>
            private bool isJapanease = VenusSettingData.GetInstance().IsJapanease;
        }
        #endregion

        #region 各プロジェクト画面用

        #region メインメニュー
        /// <summary>メインメニュー</summary>
        public class RESOURCE_0001 : RESOURCE_BASIC
        {
            /// <summary>インデックス</summary>
            public enum PARAMETER
            {
                /// <summary>MINIMIZE</summary>
                MINIMIZE = 0,
                /// <summary>STANDARD</summary>
                STANDARD = 1,
                /// <summary>MAXIMIZE</summary>
                MAXIMIZE = 2
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(PARAMETER Key)
            {
                // The int cast selects the GetValue(int) overload below rather than recursing into
                // this one. Any PARAMETER, including an out-of-range cast such as (PARAMETER)7,
                // goes through the member check there.
                return this.GetValue((int)Key);
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(int Key)
            {
                // Enum.GetName supplies the member name used as the key suffix: Key 2 gives
                // MAXIMIZE and reads RESOURCE_BASIC_MAXIMIZE. For Key 3 GetName returns null, no
                // value in 0 to 2 matches, and string.Empty comes back with no reader call and no
                // console line.
                return GetValue(Key, (int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetName(typeof(PARAMETER), Key));
            }

            /// <summary>リソースを取得する(リスト)</summary>
            /// <returns>リソース文字列リスト</returns>
            public List<KeyValuePair<int, string>> GetValueList()
            {
                // Returns three pairs in value order: 0 MINIMIZE, 1 STANDARD, 2 MAXIMIZE.
                // RESOURCE_0700 declares the same three names with the same values, so its list is
                // built from the same three keys.
                return GetValueList((int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetNames(typeof(PARAMETER)));
            }

        }
        #endregion

        #region AS-70プレビュー(ヘルプ)
        /// <summary>AS-70プレビュー(ヘルプ)</summary>
        public class RESOURCE_0002 : RESOURCE_BASIC
        {
            /// <summary>インデックス</summary>
            public enum PARAMETER
            {
                /// <summary>NONE</summary>
                NONE = 0,
                /// <summary>EXISTS</summary>
                EXISTS = 1,
            }
            
            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(PARAMETER Key)
            {
                // Forwards NONE as 0 and EXISTS as 1 to the int overload.
                return this.GetValue((int)Key);
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(int Key)
            {
                // NONE reads RESOURCE_BASIC_NONE. NONE members in RESOURCE_0305, RESOURCE_0304,
                // RESOURCE_0327 and other classes read that same key, so one entry in the XML
                // serves all of them.
                return GetValue(Key, (int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetName(typeof(PARAMETER), Key));
            }

            /// <summary>リソースを取得する(リスト)</summary>
            /// <returns>リソース文字列リスト</returns>
            public List<KeyValuePair<int, string>> GetValueList()
            {
                // Returns two pairs, 0 NONE then 1 EXISTS. The same two names appear in
                // RESOURCE_0109, RESOURCE_0113, RESOURCE_0201 and RESOURCE_6091.
                return GetValueList((int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetNames(typeof(PARAMETER)));
            }
        }
        #endregion

        #region AS-70プレビュー(境界条件)
        /// <summary>AS-70プレビュー(境界条件)</summary>
        public class RESOURCE_0003 : RESOURCE_BASIC
        {
            /// <summary>インデックス</summary>
            public enum PARAMETER
            {
                /// <summary>CONDITION_NONE</summary>
                CONDITION_NONE = 0,
                /// <summary>CONDITION_DISP</summary>
                CONDITION_DISP = 1,
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(PARAMETER Key)
            {
                // CONDITION_NONE and CONDITION_DISP are passed on as 0 and 1.
                return this.GetValue((int)Key);
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(int Key)
            {
                // Key 1 resolves through GetName to CONDITION_DISP and reads
                // RESOURCE_BASIC_CONDITION_DISP. A negative key such as -1 has no member and
                // returns string.Empty.
                return GetValue(Key, (int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetName(typeof(PARAMETER), Key));
            }

            /// <summary>リソースを取得する(リスト)</summary>
            /// <returns>リソース文字列リスト</returns>
            public List<KeyValuePair<int, string>> GetValueList()
            {
                // Returns 0 CONDITION_NONE and 1 CONDITION_DISP. RESOURCE_0004 and RESOURCE_0005
                // declare the same enum, so all three classes read the same two keys.
                return GetValueList((int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetNames(typeof(PARAMETER)));
            }
        }
        #endregion

        #region 騒音被災補正プロジェクト(境界条件)
        /// <summary>騒音被災補正プロジェクト(境界条件)</summary>
        public class RESOURCE_0004 : RESOURCE_BASIC
        {
            /// <summary>インデックス</summary>
            public enum PARAMETER
            {
                /// <summary>CONDITION_NONE</summary>
                CONDITION_NONE = 0,
                /// <summary>CONDITION_DISP</summary>
                CONDITION_DISP = 1,
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(PARAMETER Key)
            {
                // The typed overload lets callers pass a PARAMETER without a cast. It forwards the
                // member's int value.
                return this.GetValue((int)Key);
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(int Key)
            {
                // Keys carry no class number, so this class's CONDITION_NONE text cannot differ
                // from RESOURCE_0003's. Giving it separate text would need a different member
                // name.
                return GetValue(Key, (int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetName(typeof(PARAMETER), Key));
            }

            /// <summary>リソースを取得する(リスト)</summary>
            /// <returns>リソース文字列リスト</returns>
            public List<KeyValuePair<int, string>> GetValueList()
            {
                // Builds the same two-entry list as RESOURCE_0003 and RESOURCE_0005, with keys 0
                // and 1.
                return GetValueList((int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetNames(typeof(PARAMETER)));
            }
        }
        #endregion

        #region 振動被災補正プロジェクト(境界条件)
        /// <summary>振動被災補正プロジェクト(境界条件)</summary>
        public class RESOURCE_0005 : RESOURCE_BASIC
        {
            /// <summary>インデックス</summary>
            public enum PARAMETER
            {
                /// <summary>CONDITION_NONE</summary>
                CONDITION_NONE = 0,
                /// <summary>CONDITION_DISP</summary>
                CONDITION_DISP = 1,
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(PARAMETER Key)
            {
                // Converts the member to its int value, 0 or 1 for the declared members.
                return this.GetValue((int)Key);
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(int Key)
            {
                // The member check runs against a fresh Enum.GetValues array on every call. A
                // member added to PARAMETER is found without other changes here, provided the XML
                // holds a RESOURCE_BASIC_ entry for its name.
                return GetValue(Key, (int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetName(typeof(PARAMETER), Key));
            }

            /// <summary>リソースを取得する(リスト)</summary>
            /// <returns>リソース文字列リスト</returns>
            public List<KeyValuePair<int, string>> GetValueList()
            {
                // Each of the two members costs one console line and one reader call.
                return GetValueList((int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetNames(typeof(PARAMETER)));
            }
        }
        #endregion

        #region 騒音被災補正プロジェクト(再生ボタン)
        /// <summary>騒音被災補正プロジェクト(再生ボタン)</summary>
        public class RESOURCE_0006 : RESOURCE_BASIC
        {
            /// <summary>インデックス</summary>
            public enum PARAMETER
            {
                /// <summary>STOP</summary>
                STOP = 0,
                /// <summary>PAUSE</summary>
                PAUSE = 1,
                /// <summary>PLAY</summary>
                PLAY = 2,
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(PARAMETER Key)
            {
                // Passes STOP, PAUSE and PLAY on as 0, 1 and 2.
                return this.GetValue((int)Key);
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(int Key)
            {
                // Key 1 gives PAUSE and the key RESOURCE_BASIC_PAUSE; the console receives that
                // same string just before the read.
                return GetValue(Key, (int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetName(typeof(PARAMETER), Key));
            }

            /// <summary>リソースを取得する(リスト)</summary>
            /// <returns>リソース文字列リスト</returns>
            public List<KeyValuePair<int, string>> GetValueList()
            {
                // Returns three pairs, STOP, PAUSE, PLAY; here value order and declaration order
                // coincide.
                return GetValueList((int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetNames(typeof(PARAMETER)));
            }
        }
        #endregion


        #region メインメニュー
        /// <summary>メインメニュー</summary>
        public class RESOURCE_0103 : RESOURCE_BASIC
        {
            /// <summary>インデックス</summary>
            public enum PARAMETER
            {
                /// <summary>TIME_GRAPH</summary>
                TIME_GRAPH = 0,
                /// <summary>FREQUENCY_GRAPH_LEFT</summary>
                FREQUENCY_GRAPH_LEFT = 1,
                /// <summary>FREQUENCY_GRAPH_RIGHT</summary>
                FREQUENCY_GRAPH_RIGHT = 2,
                /// <summary>LIST</summary>
                LIST = 3
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(PARAMETER Key)
            {
                // Forwards the four members as their ints, 0 to 3.
                return this.GetValue((int)Key);
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(int Key)
            {
                // Key 3 reads RESOURCE_BASIC_LIST, the same key as RESOURCE_7002's LIST even
                // though that member's value is 1; the lookup depends only on the name.
                return GetValue(Key, (int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetName(typeof(PARAMETER), Key));
            }

            /// <summary>リソースを取得する(リスト)</summary>
            /// <returns>リソース文字列リスト</returns>
            public List<KeyValuePair<int, string>> GetValueList()
            {
                // Returns four pairs: 0 TIME_GRAPH, 1 FREQUENCY_GRAPH_LEFT, 2
                // FREQUENCY_GRAPH_RIGHT, 3 LIST. TIME_GRAPH shares its key with RESOURCE_0604.
                return GetValueList((int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetNames(typeof(PARAMETER)));
            }
        }
        #endregion

        #region AS-70プレビュー(ウインドウ)
        /// <summary>AS-70プレビュー(ウインドウ)</summary>
        public class RESOURCE_0109 : RESOURCE_BASIC
        {
            /// <summary>インデックス</summary>
            public enum PARAMETER
            {
                /// <summary>NONE</summary>
                NONE = 0,
                /// <summary>EXISTS</summary>
                EXISTS = 1,
            }
            
            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(PARAMETER Key)
            {
                // Forwards NONE and EXISTS as 0 and 1.
                return this.GetValue((int)Key);
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(int Key)
            {
                // This enum is identical to RESOURCE_0002's, so GetValue(0) here and there both
                // read RESOURCE_BASIC_NONE.
                return GetValue(Key, (int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetName(typeof(PARAMETER), Key));
            }

            /// <summary>リソースを取得する(リスト)</summary>
            /// <returns>リソース文字列リスト</returns>
            public List<KeyValuePair<int, string>> GetValueList()
            {
                // Returns two pairs, NONE and EXISTS, in that order.
                return GetValueList((int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetNames(typeof(PARAMETER)));
            }
        }
        #endregion

        #region AS-70プレビュー(境界条件)
        /// <summary>AS-70プレビュー(境界条件)</summary>
        public class RESOURCE_0104 : RESOURCE_BASIC
        {
            /// <summary>インデックス</summary>
            public enum PARAMETER
            {
                /// <summary>SMALL</summary>
                SMALL = 0,
                /// <summary>MEDIUM</summary>
                MEDIUM = 1,
                /// <summary>LARGE</summary>
                LARGE = 2,
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(PARAMETER Key)
            {
                // Passes SMALL, MEDIUM and LARGE on as 0, 1 and 2.
                return this.GetValue((int)Key);
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(int Key)
            {
                // Key 2 gives LARGE and reads RESOURCE_BASIC_LARGE; 3 and above find no member and
                // return string.Empty.
                return GetValue(Key, (int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetName(typeof(PARAMETER), Key));
            }

            /// <summary>リソースを取得する(リスト)</summary>
            /// <returns>リソース文字列リスト</returns>
            public List<KeyValuePair<int, string>> GetValueList()
            {
                // Returns three pairs, SMALL, MEDIUM, LARGE, in value order 0, 1, 2.
                return GetValueList((int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetNames(typeof(PARAMETER)));
            }
        }
        #endregion

        #region AS-70プレビュー(コマンドプロンプト)
        /// <summary>AS-70プレビュー(コマンドプロンプト)</summary>
        public class RESOURCE_0105 : RESOURCE_BASIC
        {
            /// <summary>インデックス</summary>
            public enum PARAMETER
            {
                /// <summary>OFF</summary>
                OFF = 0,
                /// <summary>ON</summary>
                ON = 1,
            }
            
            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(PARAMETER Key)
            {
                // Forwards OFF as 0 and ON as 1.
                return this.GetValue((int)Key);
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(int Key)
            {
                // OFF and ON read RESOURCE_BASIC_OFF and RESOURCE_BASIC_ON. These keys are shared
                // with the other OFF/ON classes such as RESOURCE_0107, RESOURCE_0311 and
                // RESOURCE_1502.
                return GetValue(Key, (int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetName(typeof(PARAMETER), Key));
            }

            /// <summary>リソースを取得する(リスト)</summary>
            /// <returns>リソース文字列リスト</returns>
            public List<KeyValuePair<int, string>> GetValueList()
            {
                // Returns two pairs, 0 OFF then 1 ON.
                return GetValueList((int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetNames(typeof(PARAMETER)));
            }
        }
        #endregion

        #region AS-70プレビュー(窓)
        /// <summary>AS-70プレビュー(窓)</summary>
        public class RESOURCE_0106 : RESOURCE_BASIC
        {
            /// <summary>インデックス</summary>
            public enum PARAMETER
            {
                /// <summary>CALIBRATE</summary>
                CALIBRATE = 0,
                /// <summary>ANALYZE</summary>
                ANALYZE = 1,
                /// <summary>AXIS</summary>
                AXIS = 2,
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(PARAMETER Key)
            {
                // Passes CALIBRATE, ANALYZE and AXIS on as 0, 1 and 2.
                return this.GetValue((int)Key);
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(int Key)
            {
                // Key 0 resolves to CALIBRATE and the key RESOURCE_BASIC_CALIBRATE. The similarly
                // spelled CALIBRATION members in RESOURCE_0212 and RESOURCE_0401 read a different
                // key.
                return GetValue(Key, (int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetName(typeof(PARAMETER), Key));
            }

            /// <summary>リソースを取得する(リスト)</summary>
            /// <returns>リソース文字列リスト</returns>
            public List<KeyValuePair<int, string>> GetValueList()
            {
                // Returns three pairs, CALIBRATE, ANALYZE, AXIS.
                return GetValueList((int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetNames(typeof(PARAMETER)));
            }
        }
        #endregion

        #region AS-70プレビュー(キャリブレーション)
        /// <summary>AS-70プレビュー(キャリブレーション)</summary>
        public class RESOURCE_0107 : RESOURCE_BASIC
        {
            /// <summary>インデックス</summary>
            public enum PARAMETER
            {
                /// <summary>OFF</summary>
                OFF = 0,
                /// <summary>ON</summary>
                ON = 1,
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(PARAMETER Key)
            {
                // Forwards OFF and ON as 0 and 1.
                return this.GetValue((int)Key);
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(int Key)
            {
                // Reads the shared RESOURCE_BASIC_OFF or RESOURCE_BASIC_ON, so this class shows
                // the same text as RESOURCE_0105.
                return GetValue(Key, (int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetName(typeof(PARAMETER), Key));
            }

            /// <summary>リソースを取得する(リスト)</summary>
            /// <returns>リソース文字列リスト</returns>
            public List<KeyValuePair<int, string>> GetValueList()
            {
                // Returns two pairs, OFF then ON.
                return GetValueList((int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetNames(typeof(PARAMETER)));
            }
        }
        #endregion

        #region AS-70プレビュー(境界条件)
        /// <summary>AS-70プレビュー(境界条件)</summary>
        public class RESOURCE_0113 : RESOURCE_BASIC
        {
            /// <summary>インデックス</summary>
            public enum PARAMETER
            {
                /// <summary>NONE</summary>
                NONE = 0,
                /// <summary>EXISTS</summary>
                EXISTS = 1,
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(PARAMETER Key)
            {
                // Forwards NONE and EXISTS as 0 and 1.
                return this.GetValue((int)Key);
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(int Key)
            {
                // EXISTS reads RESOURCE_BASIC_EXISTS, the same key as the EXISTS member of
                // RESOURCE_0002 and RESOURCE_0109.
                return GetValue(Key, (int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetName(typeof(PARAMETER), Key));
            }

            /// <summary>リソースを取得する(リスト)</summary>
            /// <returns>リソース文字列リスト</returns>
            public List<KeyValuePair<int, string>> GetValueList()
            {
                // Returns two pairs, NONE and EXISTS.
                return GetValueList((int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetNames(typeof(PARAMETER)));
            }
        }
        #endregion

        #region AS-72プレビュー(ヘルプ)
        /// <summary>AS-70プレビュー(ヘルプ)</summary>
        public class RESOURCE_0201 : RESOURCE_BASIC
        {
            /// <summary>インデックス</summary>
            public enum PARAMETER
            {
                /// <summary>NONE</summary>
                NONE = 0,
                /// <summary>EXISTS</summary>
                EXISTS = 1,
            }
            
            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(PARAMETER Key)
            {
                // Forwards NONE and EXISTS as 0 and 1.
                return this.GetValue((int)Key);
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(int Key)
            {
                // Key 1 gives EXISTS; key 2 matches neither value and returns string.Empty.
                return GetValue(Key, (int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetName(typeof(PARAMETER), Key));
            }

            /// <summary>リソースを取得する(リスト)</summary>
            /// <returns>リソース文字列リスト</returns>
            public List<KeyValuePair<int, string>> GetValueList()
            {
                // Returns two pairs in value order, NONE then EXISTS.
                return GetValueList((int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetNames(typeof(PARAMETER)));
            }
        }
        #endregion

        #region AS-72プレビュー(境界条件)
        /// <summary>AS-70プレビュー(境界条件)</summary>
        public class RESOURCE_0202 : RESOURCE_BASIC
        {
            /// <summary>インデックス</summary>
            public enum PARAMETER
            {
                /// <summary>NOISE_METER_AC_OUT</summary>
                NOISE_METER_AC_OUT = 0,
                /// <summary>VIBRATION_LEVEL_METER_AC_OUT</summary>
                VIBRATION_LEVEL_METER_AC_OUT = 1,
                /// <summary>MICROPHONE_CALIBRATION_SIGNAL</summary>
                MICROPHONE_CALIBRATION_SIGNAL = 2,
                /// <summary>PICK_VIBRATION_CALIBRATION_SIGNAL</summary>
                PICK_VIBRATION_CALIBRATION_SIGNAL = 3,
                /// <summary>MICROPHONE_SENSITIVITY</summary>
                MICROPHONE_SENSITIVITY = 4,
                /// <summary>PICK_VIBRATION_SENSITIVITY</summary>
                PICK_VIBRATION_SENSITIVITY = 5,
                /// <summary>VM56_VX56WR</summary>
                VM56_VX56WR = 6,
                /// <summary>OTHER</summary>
                OTHER = 7,
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(PARAMETER Key)
            {
                // Forwards the eight members as 0 to 7.
                return this.GetValue((int)Key);
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(int Key)
            {
                // Key 6 reads RESOURCE_BASIC_VM56_VX56WR, a member RESOURCE_0220 does not have.
                // OTHER is 7 here and 6 there, but both read RESOURCE_BASIC_OTHER.
                return GetValue(Key, (int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetName(typeof(PARAMETER), Key));
            }

            /// <summary>リソースを取得する(リスト)</summary>
            /// <returns>リソース文字列リスト</returns>
            public List<KeyValuePair<int, string>> GetValueList()
            {
                // Returns eight pairs keyed 0 to 7, in declaration order because the values rise
                // by one.
                return GetValueList((int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetNames(typeof(PARAMETER)));
            }
        }
        #endregion

        #region AS-72プレビュー(キャリブ信号種類)
        /// <summary>AS-70プレビュー(キャリブ信号種類)</summary>
        public class RESOURCE_0203 : RESOURCE_BASIC
        {
            /// <summary>インデックス</summary>
            public enum PARAMETER
            {
                /// <summary>CALIBRATION_SIGNAL</summary>
                CALIBRATION_SIGNAL = 0,
                /// <summary>INPUT_SENSITIVITY</summary>
                INPUT_SENSITIVITY = 1,
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(PARAMETER Key)
            {
                // Forwards CALIBRATION_SIGNAL and INPUT_SENSITIVITY as 0 and 1.
                return this.GetValue((int)Key);
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(int Key)
            {
                // Key 0 reads RESOURCE_BASIC_CALIBRATION_SIGNAL; RESOURCE_0237 declares the same
                // pair and reads the same keys.
                return GetValue(Key, (int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetName(typeof(PARAMETER), Key));
            }

            /// <summary>リソースを取得する(リスト)</summary>
            /// <returns>リソース文字列リスト</returns>
            public List<KeyValuePair<int, string>> GetValueList()
            {
                // Returns two pairs, CALIBRATION_SIGNAL then INPUT_SENSITIVITY.
                return GetValueList((int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetNames(typeof(PARAMETER)));
            }
        }
        #endregion

        #region AS-72プレビュー(ブリッジ種類)
        /// <summary>AS-70プレビュー(ブリッジ種類)</summary>
        public class RESOURCE_0204 : RESOURCE_BASIC
        {
            /// <summary>インデックス</summary>
            public enum PARAMETER
            {
                /// <summary>AC</summary>
                AC = 0,
                /// <summary>DC</summary>
                DC = 1,
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(PARAMETER Key)
            {
                // Forwards AC as 0 and DC as 1.
                return this.GetValue((int)Key);
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(int Key)
            {
                // Reads RESOURCE_BASIC_AC or RESOURCE_BASIC_DC, shared with RESOURCE_0221.
                return GetValue(Key, (int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetName(typeof(PARAMETER), Key));
            }

            /// <summary>リソースを取得する(リスト)</summary>
            /// <returns>リソース文字列リスト</returns>
            public List<KeyValuePair<int, string>> GetValueList()
            {
                // Returns two pairs, AC then DC.
                return GetValueList((int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetNames(typeof(PARAMETER)));
            }
        }
        #endregion

        #region AS-72プレビュー(キャリブプリセット)
        /// <summary>AS-70プレビュー(キャリブプリセット)</summary>
        public class RESOURCE_0205 : RESOURCE_BASIC
        {
            /// <summary>インデックス</summary>
            public enum PARAMETER
            {
                /// <summary>DEFAULT_STRING</summary>
                DEFAULT_STRING = 0,
                /// <summary>ARBITRARY_INPUT</summary>
                ARBITRARY_INPUT = 1,
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(PARAMETER Key)
            {
                // Forwards DEFAULT_STRING as 0 and ARBITRARY_INPUT as 1.
                return this.GetValue((int)Key);
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(int Key)
            {
                // Key 1 reads RESOURCE_BASIC_ARBITRARY_INPUT; RESOURCE_0222 uses the same two
                // keys.
                return GetValue(Key, (int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetName(typeof(PARAMETER), Key));
            }

            /// <summary>リソースを取得する(リスト)</summary>
            /// <returns>リソース文字列リスト</returns>
            public List<KeyValuePair<int, string>> GetValueList()
            {
                // Returns two pairs in value order.
                return GetValueList((int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetNames(typeof(PARAMETER)));
            }
        }
        #endregion

        #region AS-72プレビュー(音圧単位)
        /// <summary>AS-70プレビュー(音圧単位)</summary>
        public class RESOURCE_0206 : RESOURCE_BASIC
        {
            /// <summary>インデックス</summary>
            public enum PARAMETER
            {
                /// <summary>PA</summary>
                PA = 0,
                /// <summary>MS2</summary>
                MS2 = 1,
                /// <summary>EU</summary>
                EU = 2,
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(PARAMETER Key)
            {
                // Passes PA, MS2 and EU on as 0, 1 and 2.
                return this.GetValue((int)Key);
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(int Key)
            {
                // Key 2 gives EU and reads RESOURCE_BASIC_EU; the same keys serve RESOURCE_0223.
                return GetValue(Key, (int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetName(typeof(PARAMETER), Key));
            }

            /// <summary>リソースを取得する(リスト)</summary>
            /// <returns>リソース文字列リスト</returns>
            public List<KeyValuePair<int, string>> GetValueList()
            {
                // Returns three pairs, PA, MS2, EU.
                return GetValueList((int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetNames(typeof(PARAMETER)));
            }
        }
        #endregion

        #region AS-72プレビュー(マイク感度係数)
        /// <summary>AS-70プレビュー(マイク感度係数)</summary>
        public class RESOURCE_0208 : RESOURCE_BASIC
        {
            /// <summary>インデックス</summary>
            public enum PARAMETER
            {
                /// <summary>VALUE_2E_MINUS_5</summary>
                VALUE_2E_MINUS_5 = 0,
                /// <summary>VALUE_1E_MINUS_4</summary>
                VALUE_1E_MINUS_4 = 1,
                /// <summary>VALUE_1E_PLUS_0</summary>
                VALUE_1E_PLUS_0 = 3,
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(PARAMETER Key)
            {
                // Passes the member's value on. VALUE_1E_PLUS_0 is 3, not 2, so the forwarded ints
                // are 0, 1 and 3.
                return this.GetValue((int)Key);
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(int Key)
            {
                // Key 3 gives VALUE_1E_PLUS_0. Key 2 falls in the gap: GetName returns null, the
                // loop finds no 2, and string.Empty comes back.
                return GetValue(Key, (int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetName(typeof(PARAMETER), Key));
            }

            /// <summary>リソースを取得する(リスト)</summary>
            /// <returns>リソース文字列リスト</returns>
            public List<KeyValuePair<int, string>> GetValueList()
            {
                // Returns three pairs keyed 0, 1 and 3, so a caller that uses list positions must
                // not assume position equals key for the last entry.
                return GetValueList((int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetNames(typeof(PARAMETER)));
            }
        }
        #endregion

        #region AS-72プレビュー(ピックアップ感度単位)
        /// <summary>AS-70プレビュー(ピックアップ感度単位)</summary>
        public class RESOURCE_0210 : RESOURCE_BASIC
        {
            /// <summary>インデックス</summary>
            public enum PARAMETER
            {
                /// <summary>VALUE_94</summary>
                VALUE_94 = 0,
                /// <summary>VALUE_100</summary>
                VALUE_100 = 1,
                /// <summary>VALUE_10</summary>
                VALUE_10 = 2,
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(PARAMETER Key)
            {
                // Forwards the member's value, which is 0, 1 or 2 and not the number in its name.
                return this.GetValue((int)Key);
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(int Key)
            {
                // The int is the member value, so GetValue(1) reads RESOURCE_BASIC_VALUE_100,
                // while GetValue(94) finds no member and returns string.Empty.
                return GetValue(Key, (int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetName(typeof(PARAMETER), Key));
            }

            /// <summary>リソースを取得する(リスト)</summary>
            /// <returns>リソース文字列リスト</returns>
            public List<KeyValuePair<int, string>> GetValueList()
            {
                // Returns three pairs keyed 0, 1, 2 for VALUE_94, VALUE_100, VALUE_10.
                return GetValueList((int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetNames(typeof(PARAMETER)));
            }
        }
        #endregion

        #region AS-72プレビュー(計器ひずみ率単位)
        /// <summary>AS-70プレビュー(計器ひずみ率単位)</summary>
        public class RESOURCE_0212 : RESOURCE_BASIC
        {
            /// <summary>インデックス</summary>
            public enum PARAMETER
            {
                /// <summary>DB</summary>
                DB = 0,
                /// <summary>CALIBRATION</summary>
                CALIBRATION = 1,
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(PARAMETER Key)
            {
                // Forwards DB as 0 and CALIBRATION as 1.
                return this.GetValue((int)Key);
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(int Key)
            {
                // CALIBRATION reads RESOURCE_BASIC_CALIBRATION, the same key as CALIBRATION in
                // RESOURCE_0401, where its value is 2.
                return GetValue(Key, (int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetName(typeof(PARAMETER), Key));
            }

            /// <summary>リソースを取得する(リスト)</summary>
            /// <returns>リソース文字列リスト</returns>
            public List<KeyValuePair<int, string>> GetValueList()
            {
                // Returns two pairs, DB then CALIBRATION.
                return GetValueList((int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetNames(typeof(PARAMETER)));
            }
        }
        #endregion

        #region AS-72プレビュー(キャリブ信号) 
        /// <summary>AS-70プレビュー(キャリブ信号)</summary>
        public class RESOURCE_0216 : RESOURCE_BASIC
        {
            /// <summary>インデックス</summary>
            public enum PARAMETER
            {
                /// <summary>VALUE_1V_PA</summary>
                VALUE_1V_PA = 0,
                /// <summary>VALUE_MV_M_S2</summary>
                VALUE_MV_M_S2 = 1,
                /// <summary>VALUE_V_CARIBRATION</summary>
                VALUE_V_CARIBRATION = 2,
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(PARAMETER Key)
            {
                // Passes the three members on as 0, 1 and 2.
                return this.GetValue((int)Key);
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(int Key)
            {
                // Key 2 reads RESOURCE_BASIC_VALUE_V_CARIBRATION; the key follows the member's
                // spelling exactly, so the XML entry must use the same spelling.
                return GetValue(Key, (int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetName(typeof(PARAMETER), Key));
            }

            /// <summary>リソースを取得する(リスト)</summary>
            /// <returns>リソース文字列リスト</returns>
            public List<KeyValuePair<int, string>> GetValueList()
            {
                // Returns three pairs in value order; RESOURCE_0233 reads the same keys.
                return GetValueList((int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetNames(typeof(PARAMETER)));
            }
        }
        #endregion

        #region AS-72プレビュー(境界条件)
        /// <summary>AS-70プレビュー(境界条件)</summary>
        public class RESOURCE_0220 : RESOURCE_BASIC
        {
            /// <summary>インデックス</summary>
            public enum PARAMETER
            {
                /// <summary>NOISE_METER_AC_OUT</summary>
                NOISE_METER_AC_OUT = 0,
                /// <summary>VIBRATION_LEVEL_METER_AC_OUT</summary>
                VIBRATION_LEVEL_METER_AC_OUT = 1,
                /// <summary>MICROPHONE_CALIBRATION_SIGNAL</summary>
                MICROPHONE_CALIBRATION_SIGNAL = 2,
                /// <summary>PICK_VIBRATION_CALIBRATION_SIGNAL</summary>
                PICK_VIBRATION_CALIBRATION_SIGNAL = 3,
                /// <summary>MICROPHONE_SENSITIVITY</summary>
                MICROPHONE_SENSITIVITY = 4,
                /// <summary>PICK_VIBRATION_SENSITIVITY</summary>
                PICK_VIBRATION_SENSITIVITY = 5,
                /// <summary>OTHER</summary>
                OTHER = 6,
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(PARAMETER Key)
            {
                // Forwards the seven members as 0 to 6.
                return this.GetValue((int)Key);
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(int Key)
            {
                // Key 6 is OTHER here and reads RESOURCE_BASIC_OTHER; key 7 has no member and
                // returns string.Empty, unlike RESOURCE_0202, where 7 is OTHER.
                return GetValue(Key, (int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetName(typeof(PARAMETER), Key));
            }

            /// <summary>リソースを取得する(リスト)</summary>
            /// <returns>リソース文字列リスト</returns>
            public List<KeyValuePair<int, string>> GetValueList()
            {
                // Returns seven pairs keyed 0 to 6; these are the RESOURCE_0202 names minus
                // VM56_VX56WR.
                return GetValueList((int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetNames(typeof(PARAMETER)));
            }
        }
        #endregion

        #region AS-72プレビュー(キャリブ信号種類)
        /// <summary>AS-70プレビュー(キャリブ信号種類)</summary>
        public class RESOURCE_0237 : RESOURCE_BASIC
        {
            /// <summary>インデックス</summary>
            public enum PARAMETER
            {
                /// <summary>CALIBRATION_SIGNAL</summary>
                CALIBRATION_SIGNAL = 0,
                /// <summary>INPUT_SENSITIVITY</summary>
                INPUT_SENSITIVITY = 1,
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(PARAMETER Key)
            {
                // Forwards CALIBRATION_SIGNAL and INPUT_SENSITIVITY as 0 and 1.
                return this.GetValue((int)Key);
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(int Key)
            {
                // The enum matches RESOURCE_0203, so both classes resolve the same int to the same
                // key.
                return GetValue(Key, (int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetName(typeof(PARAMETER), Key));
            }

            /// <summary>リソースを取得する(リスト)</summary>
            /// <returns>リソース文字列リスト</returns>
            public List<KeyValuePair<int, string>> GetValueList()
            {
                // Returns two pairs in value order.
                return GetValueList((int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetNames(typeof(PARAMETER)));
            }
        }
        #endregion

        #region AS-72プレビュー(ブリッジ種類)
        /// <summary>AS-70プレビュー(ブリッジ種類)</summary>
        public class RESOURCE_0221 : RESOURCE_BASIC
        {
            /// <summary>インデックス</summary>
            public enum PARAMETER
            {
                /// <summary>AC</summary>
                AC = 0,
                /// <summary>DC</summary>
                DC = 1,
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(PARAMETER Key)
            {
                // Forwards AC and DC as 0 and 1.
                return this.GetValue((int)Key);
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(int Key)
            {
                // Key 0 reads RESOURCE_BASIC_AC, exactly as RESOURCE_0204 does.
                return GetValue(Key, (int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetName(typeof(PARAMETER), Key));
            }

            /// <summary>リソースを取得する(リスト)</summary>
            /// <returns>リソース文字列リスト</returns>
            public List<KeyValuePair<int, string>> GetValueList()
            {
                // Returns two pairs, AC then DC.
                return GetValueList((int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetNames(typeof(PARAMETER)));
            }
        }
        #endregion

        #region AS-72プレビュー(キャリブプリセット)
        /// <summary>AS-70プレビュー(キャリブプリセット)</summary>
        public class RESOURCE_0222 : RESOURCE_BASIC
        {
            /// <summary>インデックス</summary>
            public enum PARAMETER
            {
                /// <summary>DEFAULT_STRING</summary>
                DEFAULT_STRING = 0,
                /// <summary>ARBITRARY_INPUT</summary>
                ARBITRARY_INPUT = 1,
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(PARAMETER Key)
            {
                // Forwards DEFAULT_STRING and ARBITRARY_INPUT as 0 and 1.
                return this.GetValue((int)Key);
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(int Key)
            {
                // Key 0 reads RESOURCE_BASIC_DEFAULT_STRING, shared with RESOURCE_0205.
                return GetValue(Key, (int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetName(typeof(PARAMETER), Key));
            }

            /// <summary>リソースを取得する(リスト)</summary>
            /// <returns>リソース文字列リスト</returns>
            public List<KeyValuePair<int, string>> GetValueList()
            {
                // Returns two pairs in value order.
                return GetValueList((int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetNames(typeof(PARAMETER)));
            }
        }
        #endregion

        #region AS-72プレビュー(音圧単位)
        /// <summary>AS-70プレビュー(音圧単位)</summary>
        public class RESOURCE_0223 : RESOURCE_BASIC
        {
            /// <summary>インデックス</summary>
            public enum PARAMETER
            {
                /// <summary>PA</summary>
                PA = 0,
                /// <summary>MS2</summary>
                MS2 = 1,
                /// <summary>EU</summary>
                EU = 2,
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(PARAMETER Key)
            {
                // Passes PA, MS2 and EU on as 0 to 2.
                return this.GetValue((int)Key);
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(int Key)
            {
                // Key 1 gives MS2 and reads RESOURCE_BASIC_MS2.
                return GetValue(Key, (int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetName(typeof(PARAMETER), Key));
            }

            /// <summary>リソースを取得する(リスト)</summary>
            /// <returns>リソース文字列リスト</returns>
            public List<KeyValuePair<int, string>> GetValueList()
            {
                // Returns three pairs, the same keys as RESOURCE_0206.
                return GetValueList((int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetNames(typeof(PARAMETER)));
            }
        }
        #endregion

        #region AS-72プレビュー(マイク感度係数)
        /// <summary>AS-70プレビュー(マイク感度係数)</summary>
        public class RESOURCE_0225 : RESOURCE_BASIC
        {
            /// <summary>インデックス</summary>
            public enum PARAMETER
            {
                /// <summary>VALUE_2E_MINUS_5</summary>
                VALUE_2E_MINUS_5 = 0,
                /// <summary>VALUE_1E_MINUS_4</summary>
                VALUE_1E_MINUS_4 = 1,
                /// <summary>VALUE_1E_PLUS_0</summary>
                VALUE_1E_PLUS_0 = 3,
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(PARAMETER Key)
            {
                // Forwards 0, 1 or 3; no member has the value 2.
                return this.GetValue((int)Key);
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(int Key)
            {
                // As in RESOURCE_0208, GetValue(2) finds nothing and returns string.Empty, while
                // GetValue(3) reads RESOURCE_BASIC_VALUE_1E_PLUS_0.
                return GetValue(Key, (int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetName(typeof(PARAMETER), Key));
            }

            /// <summary>リソースを取得する(リスト)</summary>
            /// <returns>リソース文字列リスト</returns>
            public List<KeyValuePair<int, string>> GetValueList()
            {
                // Returns three pairs keyed 0, 1, 3.
                return GetValueList((int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetNames(typeof(PARAMETER)));
            }
        }
        #endregion

        #region AS-72プレビュー(ピックアップ感度単位)
        /// <summary>AS-70プレビュー(ピックアップ感度単位)</summary>
        public class RESOURCE_0227 : RESOURCE_BASIC
        {
            /// <summary>インデックス</summary>
            public enum PARAMETER
            {
                /// <summary>VALUE_94</summary>
                VALUE_94 = 0,
                /// <summary>VALUE_100</summary>
                VALUE_100 = 1,
                /// <summary>VALUE_10</summary>
                VALUE_10 = 2,
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(PARAMETER Key)
            {
                // Forwards 0, 1 or 2 for VALUE_94, VALUE_100 and VALUE_10.
                return this.GetValue((int)Key);
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(int Key)
            {
                // Key 2 reads RESOURCE_BASIC_VALUE_10; the digits in the names play no part in the
                // lookup.
                return GetValue(Key, (int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetName(typeof(PARAMETER), Key));
            }

            /// <summary>リソースを取得する(リスト)</summary>
            /// <returns>リソース文字列リスト</returns>
            public List<KeyValuePair<int, string>> GetValueList()
            {
                // Returns three pairs keyed 0 to 2.
                return GetValueList((int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetNames(typeof(PARAMETER)));
            }
        }
        #endregion

        #region AS-72プレビュー(計器ひずみ率単位)
        /// <summary>AS-70プレビュー(計器ひずみ率単位)</summary>
        public class RESOURCE_0229 : RESOURCE_BASIC
        {
            /// <summary>インデックス</summary>
            public enum PARAMETER
            {
                /// <summary>DB</summary>
                DB = 0,
                /// <summary>CALIBRATION</summary>
                CALIBRATION = 1,
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(PARAMETER Key)
            {
                // Forwards DB and CALIBRATION as 0 and 1.
                return this.GetValue((int)Key);
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(int Key)
            {
                // Key 0 reads RESOURCE_BASIC_DB, shared with RESOURCE_0212.
                return GetValue(Key, (int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetName(typeof(PARAMETER), Key));
            }

            /// <summary>リソースを取得する(リスト)</summary>
            /// <returns>リソース文字列リスト</returns>
            public List<KeyValuePair<int, string>> GetValueList()
            {
                // Returns two pairs, DB then CALIBRATION.
                return GetValueList((int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetNames(typeof(PARAMETER)));
            }
        }
        #endregion

        #region AS-72プレビュー(キャリブ信号) 
        /// <summary>AS-70プレビュー(キャリブ信号)</summary>
        public class RESOURCE_0233 : RESOURCE_BASIC
        {
            /// <summary>インデックス</summary>
            public enum PARAMETER
            {
                /// <summary>VALUE_1V_PA</summary>
                VALUE_1V_PA = 0,
                /// <summary>VALUE_MV_M_S2</summary>
                VALUE_MV_M_S2 = 1,
                /// <summary>VALUE_V_CARIBRATION</summary>
                VALUE_V_CARIBRATION = 2,
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(PARAMETER Key)
            {
                // Passes the three members on as 0 to 2.
                return this.GetValue((int)Key);
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(int Key)
            {
                // Key 1 gives VALUE_MV_M_S2 and reads RESOURCE_BASIC_VALUE_MV_M_S2.
                return GetValue(Key, (int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetName(typeof(PARAMETER), Key));
            }

            /// <summary>リソースを取得する(リスト)</summary>
            /// <returns>リソース文字列リスト</returns>
            public List<KeyValuePair<int, string>> GetValueList()
            {
                // Returns three pairs, the same keys as RESOURCE_0216.
                return GetValueList((int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetNames(typeof(PARAMETER)));
            }
        }
        #endregion

        #region AS-73(波形一部解析)

        #region AS-73(グラフ選択)
        /// <summary>AS-70プレビュー(グラフ選択)</summary>
        public class RESOURCE_0301 : RESOURCE_BASIC
        {
            /// <summary>インデックス</summary>
            public enum PARAMETER
            {
                /// <summary>AMPLITUDE_WAVEFORM</summary>
                AMPLITUDE_WAVEFORM = 0,
                /// <summary>WAVEFORM_LEVEL</summary>
                WAVEFORM_LEVEL = 1,
                /// <summary>BAND_LEVEL</summary>
                BAND_LEVEL = 2,
                /// <summary>SPECTROGRAM</summary>
                SPECTROGRAM = 3,
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(PARAMETER Key)
            {
                // Passes the four members on as 0 to 3.
                return this.GetValue((int)Key);
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(int Key)
            {
                // Key 3 gives SPECTROGRAM and reads RESOURCE_BASIC_SPECTROGRAM; key 4 returns
                // string.Empty.
                return GetValue(Key, (int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetName(typeof(PARAMETER), Key));
            }

            /// <summary>リソースを取得する(リスト)</summary>
            /// <returns>リソース文字列リスト</returns>
            public List<KeyValuePair<int, string>> GetValueList()
            {
                // Returns four pairs in declaration order, since the values are 0 to 3 in
                // sequence.
                return GetValueList((int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetNames(typeof(PARAMETER)));
            }
        }
        #endregion

        #region AS-73(補正特性)
        /// <summary>AS-70プレビュー(補正特性)</summary>
        public class RESOURCE_0302 : RESOURCE_BASIC
        {
            /// <summary>インデックス</summary>
            public enum PARAMETER
            {
                /// <summary>PROPERTIES_OF_Z</summary>
                PROPERTIES_OF_Z = 0,
                /// <summary>PROPERTIES_OF_A</summary>
                PROPERTIES_OF_A = 1,
                /// <summary>PROPERTIES_OF_C</summary>
                PROPERTIES_OF_C = 2,
                /// <summary>PROPERTIES_OF_G</summary>
                PROPERTIES_OF_G = 4,
                /// <summary>LV_VERTICAL</summary>
                LV_VERTICAL = 6,
                /// <summary>LV_HORIZON</summary>
                LV_HORIZON = 5,
                /// <summary>C_TO_A</summary>
                C_TO_A = 3,
                /// <summary>GV_FLAT</summary>
                GV_FLAT = 256,
                /// <summary>GV_KB</summary>
                GV_KB = 10,
                /// <summary>GV_HV</summary>
                GV_HV = 255,
                /// <summary>GV_WB</summary>
                GV_WB = 7,
                /// <summary>GV_WD</summary>
                GV_WD = 8,
                /// <summary>GV_WM</summary>
                GV_WM = 9,
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(PARAMETER Key)
            {
                // Forwards the member's value. These are not in declaration order: for example,
                // C_TO_A is 3 and GV_FLAT is 256.
                return this.GetValue((int)Key);
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(int Key)
            {
                // Key 255 resolves to GV_HV and reads RESOURCE_BASIC_GV_HV. Key 11 lies in the gap
                // between 10 and 255 and returns string.Empty.
                return GetValue(Key, (int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetName(typeof(PARAMETER), Key));
            }

            /// <summary>リソースを取得する(リスト)</summary>
            /// <returns>リソース文字列リスト</returns>
            public List<KeyValuePair<int, string>> GetValueList()
            {
                // The list follows value order, not declaration order: Z, A, C, C_TO_A, G,
                // LV_HORIZON, LV_VERTICAL, GV_WB, GV_WD, GV_WM, GV_KB, GV_HV and GV_FLAT last,
                // with keys 0 to 10, then 255 and 256.
                return GetValueList((int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetNames(typeof(PARAMETER)));
            }
        }
        #endregion

        #region AS-73(時間重み付けと単発騒音レベルの組み合わせ)
        /// <summary>AS-70プレビュー(時間重み付けと単発騒音レベルの組み合わせ)</summary>
        public class RESOURCE_0303 : RESOURCE_BASIC
        {
            /// <summary>インデックス</summary>
            public enum PARAMETER
            {
                /// <summary>TIME_10MS</summary>
                TIME_10MS = 0,
                /// <summary>TIME_35MS</summary>
                TIME_35MS = 1,
                /// <summary>TIME_FAST</summary>
                TIME_FAST = 2,
                /// <summary>TIME_630MS</summary>
                TIME_630MS = 3,
                /// <summary>TIME_SLOW</summary>
                TIME_SLOW = 4,
                /// <summary>TIME_10S</summary>
                TIME_10S = 5,
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(PARAMETER Key)
            {
                // Passes the six time members on as 0 to 5.
                return this.GetValue((int)Key);
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(int Key)
            {
                // Key 2 gives TIME_FAST and reads RESOURCE_BASIC_TIME_FAST; RESOURCE_0307 uses the
                // same six keys.
                return GetValue(Key, (int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetName(typeof(PARAMETER), Key));
            }

            /// <summary>リソースを取得する(リスト)</summary>
            /// <returns>リソース文字列リスト</returns>
            public List<KeyValuePair<int, string>> GetValueList()
            {
                // Returns six pairs, TIME_10MS through TIME_10S, keyed 0 to 5.
                return GetValueList((int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetNames(typeof(PARAMETER)));
            }
        }
        #endregion

        #region AS-73(時間処理)
        /// <summary>AS-70プレビュー(時間処理)</summary>
        public class RESOURCE_0305 : RESOURCE_BASIC
        {
            /// <summary>インデックス</summary>
            public enum PARAMETER
            {
                /// <summary>NONE</summary>
                NONE = 0,               //オリジナル
                /// <summary>OCTAVE_ANALYZE</summary>
                OCTAVE_ANALYZE = 1,     //オクターブ分析
                /// <summary>FFT_ANALYZE</summary>
                FFT_ANALYZE = 2,          //FFT分析
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(PARAMETER Key)
            {
                // Forwards NONE, OCTAVE_ANALYZE and FFT_ANALYZE as 0, 1 and 2.
                return this.GetValue((int)Key);
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(int Key)
            {
                // Key 0 reads RESOURCE_BASIC_NONE, the same entry used by every class with a NONE
                // member.
                return GetValue(Key, (int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetName(typeof(PARAMETER), Key));
            }

            /// <summary>リソースを取得する(リスト)</summary>
            /// <returns>リソース文字列リスト</returns>
            public List<KeyValuePair<int, string>> GetValueList()
            {
                // Returns three pairs in value order; RESOURCE_7001 has the identical enum.
                return GetValueList((int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetNames(typeof(PARAMETER)));
            }
        }
        #endregion

        #region AS-73(ウインドウ)
        /// <summary>AS-70プレビュー(ウインドウ)</summary>
        public class RESOURCE_0306 : RESOURCE_BASIC
        {
            /// <summary>インデックス</summary>
            public enum PARAMETER
            {
                /// <summary>PROPERTIES_OF_Z</summary>
                PROPERTIES_OF_Z = 0,
                /// <summary>PROPERTIES_OF_A</summary>
                PROPERTIES_OF_A = 1,
                /// <summary>PROPERTIES_OF_C</summary>
                PROPERTIES_OF_C = 2,
                /// <summary>PROPERTIES_OF_G</summary>
                PROPERTIES_OF_G = 4,
                /// <summary>LV_VERTICAL</summary>
                LV_VERTICAL = 6,
                /// <summary>LV_HORIZON</summary>
                LV_HORIZON = 5,
                /// <summary>C_TO_A</summary>
                C_TO_A = 3,
                /// <summary>GV_FLAT</summary>
                GV_FLAT = 256,
                /// <summary>GV_KB</summary>
                GV_KB = 10,
                /// <summary>GV_HV</summary>
                GV_HV = 255,
                /// <summary>GV_WB</summary>
                GV_WB = 7,
                /// <summary>GV_WD</summary>
                GV_WD = 8,
                /// <summary>GV_WM</summary>
                GV_WM = 9,
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(PARAMETER Key)
            {
                // Forwards the member's value, with the same value gaps as RESOURCE_0302.
                return this.GetValue((int)Key);
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(int Key)
            {
                // The enum matches RESOURCE_0302, so key 4 gives PROPERTIES_OF_G here too and key
                // 3 gives C_TO_A.
                return GetValue(Key, (int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetName(typeof(PARAMETER), Key));
            }

            /// <summary>リソースを取得する(リスト)</summary>
            /// <returns>リソース文字列リスト</returns>
            public List<KeyValuePair<int, string>> GetValueList()
            {
                // Returns 13 pairs in ascending value order, ending with GV_HV at 255 and GV_FLAT
                // at 256.
                return GetValueList((int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetNames(typeof(PARAMETER)));
            }
        }
        #endregion

        #region AS-73(時間重み付け)
        /// <summary>AS-70プレビュー(時間重み付け)</summary>
        public class RESOURCE_0307 : RESOURCE_BASIC
        {
            /// <summary>インデックス</summary>
            public enum PARAMETER
            {
                /// <summary>TIME_10MS</summary>
                TIME_10MS = 0,
                /// <summary>TIME_35MS</summary>
                TIME_35MS = 1,
                /// <summary>TIME_FAST</summary>
                TIME_FAST = 2,
                /// <summary>TIME_630MS</summary>
                TIME_630MS = 3,
                /// <summary>TIME_SLOW</summary>
                TIME_SLOW = 4,
                /// <summary>TIME_10S</summary>
                TIME_10S = 5,
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(PARAMETER Key)
            {
                // Passes the six time members on as 0 to 5.
                return this.GetValue((int)Key);
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(int Key)
            {
                // Key 5 reads RESOURCE_BASIC_TIME_10S; key 6 has no member.
                return GetValue(Key, (int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetName(typeof(PARAMETER), Key));
            }

            /// <summary>リソースを取得する(リスト)</summary>
            /// <returns>リソース文字列リスト</returns>
            public List<KeyValuePair<int, string>> GetValueList()
            {
                // Returns six pairs keyed 0 to 5.
                return GetValueList((int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetNames(typeof(PARAMETER)));
            }
        }
        #endregion

        #region AS-73(帯域レベル)
        /// <summary>AS-70プレビュー(帯域レベル)</summary>
        public class RESOURCE_0308 : RESOURCE_BASIC
        {
            /// <summary>インデックス</summary>
            public enum PARAMETER
            {
                /// <summary>OCTAVE_ANALYZE_1_1</summary>
                OCTAVE_ANALYZE_1_1 = 0,
                /// <summary>OCTAVE_ANALYZE_1_3</summary>
                OCTAVE_ANALYZE_1_3 = 1,
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(PARAMETER Key)
            {
                // Forwards OCTAVE_ANALYZE_1_1 and OCTAVE_ANALYZE_1_3 as 0 and 1.
                return this.GetValue((int)Key);
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(int Key)
            {
                // These names differ from OCTAVE_ANALYZE in RESOURCE_0305, so they read separate
                // keys such as RESOURCE_BASIC_OCTAVE_ANALYZE_1_3.
                return GetValue(Key, (int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetName(typeof(PARAMETER), Key));
            }

            /// <summary>リソースを取得する(リスト)</summary>
            /// <returns>リソース文字列リスト</returns>
            public List<KeyValuePair<int, string>> GetValueList()
            {
                // Returns two pairs in value order.
                return GetValueList((int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetNames(typeof(PARAMETER)));
            }
        }
        #endregion

        #region AS-73(スペクトログラム)
        /// <summary>AS-70プレビュー(スペクトログラム)</summary>
        public class RESOURCE_0309 : RESOURCE_BASIC
        {
            /// <summary>インデックス</summary>
            public enum PARAMETER
            {
                /// <summary>AP</summary>
                AP = 0,
                /// <summary>BAND_MAX</summary>
                BAND_MAX = 1,
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(PARAMETER Key)
            {
                // Forwards AP as 0 and BAND_MAX as 1.
                return this.GetValue((int)Key);
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(int Key)
            {
                // Key 0 reads RESOURCE_BASIC_AP and key 1 reads RESOURCE_BASIC_BAND_MAX.
                return GetValue(Key, (int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetName(typeof(PARAMETER), Key));
            }

            /// <summary>リソースを取得する(リスト)</summary>
            /// <returns>リソース文字列リスト</returns>
            public List<KeyValuePair<int, string>> GetValueList()
            {
                // Returns two pairs in value order.
                return GetValueList((int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetNames(typeof(PARAMETER)));
            }
        }
        #endregion
      
        #region AS-73(音圧レベルレンジ)
        /// <summary>AS-70プレビュー(音圧レベルレンジ)</summary>
        public class RESOURCE_0310 : RESOURCE_BASIC
        {
            /// <summary>インデックス</summary>
            public enum PARAMETER
            {
                /// <summary>OA</summary>
                OA = 0,
                /// <summary>SPECTRUM_MAX</summary>
                SPECTRUM_MAX = 1,
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(PARAMETER Key)
            {
                // Forwards OA as 0 and SPECTRUM_MAX as 1.
                return this.GetValue((int)Key);
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(int Key)
            {
                // Key 0 reads RESOURCE_BASIC_OA.
                return GetValue(Key, (int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetName(typeof(PARAMETER), Key));
            }

            /// <summary>リソースを取得する(リスト)</summary>
            /// <returns>リソース文字列リスト</returns>
            public List<KeyValuePair<int, string>> GetValueList()
            {
                // Returns two pairs, OA then SPECTRUM_MAX.
                return GetValueList((int[])(object) System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetNames(typeof(PARAMETER)));
            }
        }
        #endregion

        #region AS-73(端部補正 )
        /// <summary>AS-70プレビュー(端部補正 )</summary>
        public class RESOURCE_0311 : RESOURCE_BASIC
        {
            /// <summary>インデックス</summary>
            public enum PARAMETER
            {
                /// <summary>OFF</summary>
                OFF = 0,
                /// <summary>ON</summary>
                ON = 1,
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(PARAMETER Key)
            {
                // Forwards OFF and ON as 0 and 1.
                return this.GetValue((int)Key);
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(int Key)
            {
                // Reads the shared OFF/ON keys, so the text matches RESOURCE_0105 and the other
                // OFF/ON classes.
                return GetValue(Key, (int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetName(typeof(PARAMETER), Key));
            }

            /// <summary>リソースを取得する(リスト)</summary>
            /// <returns>リソース文字列リスト</returns>
            public List<KeyValuePair<int, string>> GetValueList()
            {
                // Returns two pairs, OFF then ON.
                return GetValueList((int[])(object) System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetNames(typeof(PARAMETER)));
            }
        }
        #endregion

        #region AS-73(選択範囲のスペクトラム)
        /// <summary>AS-70プレビュー(選択範囲のスペクトラム)</summary>
        public class RESOURCE_0318 : RESOURCE_BASIC
        {
            /// <summary>インデックス</summary>
            public enum PARAMETER
            {
                /// <summary>RECTANGLE</summary>
                RECTANGLE = 0,
                /// <summary>HANNING</summary>
                HANNING = 1,
                /// <summary>FLAT_TOP</summary>
                FLAT_TOP = 2,
                /// <summary>INDEX</summary>
                INDEX = 3,
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(PARAMETER Key)
            {
                // Passes the four members on as 0 to 3.
                return this.GetValue((int)Key);
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(int Key)
            {
                // Key 3 gives INDEX and reads RESOURCE_BASIC_INDEX; key 1 reads
                // RESOURCE_BASIC_HANNING.
                return GetValue(Key, (int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetName(typeof(PARAMETER), Key));
            }

            /// <summary>リソースを取得する(リスト)</summary>
            /// <returns>リソース文字列リスト</returns>
            public List<KeyValuePair<int, string>> GetValueList()
            {
                // Returns four pairs in value order.
                return GetValueList((int[])(object) System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetNames(typeof(PARAMETER)));
            }
        }
        #endregion

        #region AS-73(選択範囲内のパワースペクトラム)
        /// <summary>AS-70プレビュー(選択範囲内のパワースペクトラム)</summary>
        public class RESOURCE_0322 : RESOURCE_BASIC
        {
            /// <summary>インデックス</summary>
            public enum PARAMETER
            {
                /// <summary>POWER</summary>
                POWER = 0,
                /// <summary>PSD</summary>
                PSD = 1,
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(PARAMETER Key)
            {
                // Forwards POWER as 0 and PSD as 1.
                return this.GetValue((int)Key);
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(int Key)
            {
                // POWER reads RESOURCE_BASIC_POWER, the same key as POWER in RESOURCE_0324.
                return GetValue(Key, (int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetName(typeof(PARAMETER), Key));
            }

            /// <summary>リソースを取得する(リスト)</summary>
            /// <returns>リソース文字列リスト</returns>
            public List<KeyValuePair<int, string>> GetValueList()
            {
                // Returns two pairs, POWER then PSD.
                return GetValueList((int[])(object) System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetNames(typeof(PARAMETER)));
            }
        }
        #endregion

        #region AS-73(選択範囲内のフーリエスペクトラム)
        /// <summary>AS-70プレビュー(選択範囲内のフーリエスペクトラム)</summary>
        public class RESOURCE_0323 : RESOURCE_BASIC
        {
            /// <summary>インデックス</summary>
            public enum PARAMETER
            {
                /// <summary>PEAK</summary>
                PEAK = 0,
                /// <summary>RMS</summary>
                RMS = 1,
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(PARAMETER Key)
            {
                // Forwards PEAK as 0 and RMS as 1.
                return this.GetValue((int)Key);
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(int Key)
            {
                // Key 1 reads RESOURCE_BASIC_RMS.
                return GetValue(Key, (int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetName(typeof(PARAMETER), Key));
            }

            /// <summary>リソースを取得する(リスト)</summary>
            /// <returns>リソース文字列リスト</returns>
            public List<KeyValuePair<int, string>> GetValueList()
            {
                // Returns two pairs in value order.
                return GetValueList((int[])(object) System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetNames(typeof(PARAMETER)));
            }
        }
        #endregion

        #region AS-73(選択範囲内のクロススペクトラム)
        /// <summary>AS-70プレビュー(選択範囲内のクロススペクトラム)</summary>
        public class RESOURCE_0324 : RESOURCE_BASIC
        {
            /// <summary>インデックス</summary>
            public enum PARAMETER
            {
                /// <summary>POWER</summary>
                POWER = 0,
                /// <summary>MAGNITUDE</summary>
                MAGNITUDE = 1,
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(PARAMETER Key)
            {
                // Forwards POWER as 0 and MAGNITUDE as 1.
                return this.GetValue((int)Key);
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(int Key)
            {
                // Key 0 shares RESOURCE_BASIC_POWER with RESOURCE_0322, so the two classes show
                // the same POWER text.
                return GetValue(Key, (int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetName(typeof(PARAMETER), Key));
            }

            /// <summary>リソースを取得する(リスト)</summary>
            /// <returns>リソース文字列リスト</returns>
            public List<KeyValuePair<int, string>> GetValueList()
            {
                // Returns two pairs, POWER then MAGNITUDE.
                return GetValueList((int[])(object) System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetNames(typeof(PARAMETER)));
            }
        }
        #endregion

        #region AS-73(積分・微分設定)
        /// <summary>AS-70プレビュー(積分・微分設定)</summary>
        public class RESOURCE_0304 : RESOURCE_BASIC
        {
            /// <summary>インデックス</summary>
            public enum PARAMETER
            {
                /// <summary>SECOND_DIFFERENTIAL</summary>
                SECOND_DIFFERENTIAL = -2,
                /// <summary>FIRST_DIFFERENTIAL</summary>
                FIRST_DIFFERENTIAL = -1,
                /// <summary>NONE</summary>
                NONE = 0,   //オリジナル
                /// <summary>FIRST_INTEGRATION</summary>
                FIRST_INTEGRATION = 1,
                /// <summary>SECOND_INTEGRATION</summary>
                SECOND_INTEGRATION = 2,
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(PARAMETER Key)
            {
                // Forwards values from -2 to 2; the negative members pass through the cast
                // unchanged.
                return this.GetValue((int)Key);
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(int Key)
            {
                // Key -1 gives FIRST_DIFFERENTIAL and reads RESOURCE_BASIC_FIRST_DIFFERENTIAL. The
                // int[] view keeps the sign, so the negative keys match normally.
                return GetValue(Key, (int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetName(typeof(PARAMETER), Key));
            }

            /// <summary>リソースを取得する(リスト)</summary>
            /// <returns>リソース文字列リスト</returns>
            public List<KeyValuePair<int, string>> GetValueList()
            {
                // Enum.GetValues sorts by unsigned value, so -2 and -1 come after 2. The list
                // order is NONE 0, FIRST_INTEGRATION 1, SECOND_INTEGRATION 2, SECOND_DIFFERENTIAL
                // -2, FIRST_DIFFERENTIAL -1.
                return GetValueList((int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetNames(typeof(PARAMETER)));
            }
        }
        #endregion

        #endregion

        #region AS-73(デュレーション補正)

        #region AS-73(傾斜(dB/oct.))
        /// <summary>AS-70プレビュー(傾斜(dB/oct.))</summary>
        public class RESOURCE_0327 : RESOURCE_BASIC
        {
            /// <summary>インデックス</summary>
            public enum PARAMETER
            {
                /// <summary>NONE</summary>
                NONE = 0,
                /// <summary>DB_OCT_6</summary>
                DB_OCT_6 = 1,
                /// <summary>DB_OCT_12</summary>
                DB_OCT_12 = 2,
                /// <summary>DB_OCT_18</summary>
                DB_OCT_18 = 3,
                /// <summary>DB_OCT_24</summary>
                DB_OCT_24 = 4,
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(PARAMETER Key)
            {
                // Passes the five members on as 0 to 4.
                return this.GetValue((int)Key);
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(int Key)
            {
                // Key 2 gives DB_OCT_12 and reads RESOURCE_BASIC_DB_OCT_12.
                return GetValue(Key, (int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetName(typeof(PARAMETER), Key));
            }

            /// <summary>リソースを取得する(リスト)</summary>
            /// <returns>リソース文字列リスト</returns>
            public List<KeyValuePair<int, string>> GetValueList()
            {
                // Returns five pairs keyed 0 to 4; RESOURCE_0329 reads the same keys.
                return GetValueList((int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetNames(typeof(PARAMETER)));
            }
        }
        #endregion

        #region AS-73(デュレーション補正)
        /// <summary>AS-70プレビュー(デュレーション補正)</summary>
        public class RESOURCE_0329 : RESOURCE_BASIC
        {
            /// <summary>インデックス</summary>
            public enum PARAMETER
            {
                /// <summary>NONE</summary>
                NONE = 0,
                /// <summary>DB_OCT_6</summary>
                DB_OCT_6 = 1,
                /// <summary>DB_OCT_12</summary>
                DB_OCT_12 = 2,
                /// <summary>DB_OCT_18</summary>
                DB_OCT_18 = 3,
                /// <summary>DB_OCT_24</summary>
                DB_OCT_24 = 4,
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(PARAMETER Key)
            {
                // Passes NONE and DB_OCT_6 to DB_OCT_24 on as 0 to 4.
                return this.GetValue((int)Key);
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(int Key)
            {
                // The enum is the same as RESOURCE_0327's, so each int maps to the same key in
                // both classes.
                return GetValue(Key, (int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetName(typeof(PARAMETER), Key));
            }

            /// <summary>リソースを取得する(リスト)</summary>
            /// <returns>リソース文字列リスト</returns>
            public List<KeyValuePair<int, string>> GetValueList()
            {
                // Returns five pairs, NONE first.
                return GetValueList((int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetNames(typeof(PARAMETER)));
            }
        }
        #endregion
        #endregion

        #region AS-74プレビュー(データ確認)

        #region AS-74プレビュー(データ確認)

        #region  AS-74プレビュー(グラフマーキング)
        /// <summary>AS-70プレビュー(グラフマーキング)</summary>
        public class RESOURCE_0401 : RESOURCE_BASIC
        {
            /// <summary>インデックス</summary>
            public enum PARAMETER
            {
                /// <summary>WAVE</summary>
                WAVE = 0,
                /// <summary>V</summary>
                V = 1,
                /// <summary>CALIBRATION</summary>
                CALIBRATION = 2,
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(PARAMETER Key)
            {
                // Forwards WAVE, V and CALIBRATION as 0, 1 and 2.
                return this.GetValue((int)Key);
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(int Key)
            {
                // Key 0 reads RESOURCE_BASIC_WAVE, the same key as WAVE in RESOURCE_1501, where
                // its value is 1.
                return GetValue(Key, (int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetName(typeof(PARAMETER), Key));
            }

            /// <summary>リソースを取得する(リスト)</summary>
            /// <returns>リソース文字列リスト</returns>
            public List<KeyValuePair<int, string>> GetValueList()
            {
                // Returns three pairs in value order; RESOURCE_4060 declares the same enum.
                return GetValueList((int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetNames(typeof(PARAMETER)));
            }
        }
        #endregion

        #region AS-74プレビュー(Y軸種類)
        /// <summary>AS-70プレビュー(Y軸種類)</summary>
        public class RESOURCE_0402 : RESOURCE_BASIC
        {
            /// <summary>インデックス</summary>
            public enum PARAMETER
            {
                /// <summary>FULL</summary>
                FULL = 0,
                /// <summary>AUTO</summary>
                AUTO = 1,
                /// <summary>MANUAL</summary>
                MANUAL = 2,
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(PARAMETER Key)
            {
                // Passes FULL, AUTO and MANUAL on as 0, 1 and 2.
                return this.GetValue((int)Key);
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(int Key)
            {
                // Key 2 gives MANUAL and reads RESOURCE_BASIC_MANUAL, a key shared with
                // RESOURCE_0411 and RESOURCE_0705, where MANUAL is 1.
                return GetValue(Key, (int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetName(typeof(PARAMETER), Key));
            }

            /// <summary>リソースを取得する(リスト)</summary>
            /// <returns>リソース文字列リスト</returns>
            public List<KeyValuePair<int, string>> GetValueList()
            {
                // Returns three pairs, FULL, AUTO, MANUAL.
                return GetValueList((int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetNames(typeof(PARAMETER)));
            }
        }
        #endregion

        #region AS-74プレビュー(全波長オフセット)
        /// <summary>AS-70プレビュー(全波長オフセット)</summary>
        public class RESOURCE_0405 : RESOURCE_BASIC
        {
            /// <summary>インデックス</summary>
            public enum PARAMETER
            {
                /// <summary>OFF</summary>
                OFF = 0,
                /// <summary>ON</summary>
                ON = 1,
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(PARAMETER Key)
            {
                // Forwards OFF and ON as 0 and 1.
                return this.GetValue((int)Key);
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(int Key)
            {
                // Reads the shared OFF/ON keys.
                return GetValue(Key, (int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetName(typeof(PARAMETER), Key));
            }

            /// <summary>リソースを取得する(リスト)</summary>
            /// <returns>リソース文字列リスト</returns>
            public List<KeyValuePair<int, string>> GetValueList()
            {
                // Returns two pairs in value order; RESOURCE_0407 has the same list.
                return GetValueList((int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetNames(typeof(PARAMETER)));
            }
        }
        #endregion

        #region AS-74プレビュー(Y軸種類)
        /// <summary>AS-70プレビュー(Y軸種類)</summary>
        public class RESOURCE_4060 : RESOURCE_BASIC
        {
            /// <summary>インデックス</summary>
            public enum PARAMETER
            {
                /// <summary>WAVE</summary>
                WAVE = 0,
                /// <summary>V</summary>
                V = 1,
                /// <summary>CALIBRATION</summary>
                CALIBRATION = 2,
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(PARAMETER Key)
            {
                // Forwards WAVE, V and CALIBRATION as 0 to 2.
                return this.GetValue((int)Key);
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(int Key)
            {
                // The enum matches RESOURCE_0401, so key 2 reads RESOURCE_BASIC_CALIBRATION in
                // both classes.
                return GetValue(Key, (int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetName(typeof(PARAMETER), Key));
            }

            /// <summary>リソースを取得する(リスト)</summary>
            /// <returns>リソース文字列リスト</returns>
            public List<KeyValuePair<int, string>> GetValueList()
            {
                // Returns three pairs keyed 0 to 2.
                return GetValueList((int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetNames(typeof(PARAMETER)));
            }
        }
        #endregion

        #region AS-78プレビュー(Y軸種類)
        /// <summary>AS-78プレビュー(Y軸種類)</summary>
        public class RESOURCE_0406 : RESOURCE_BASIC
        {
            /// <summary>インデックス</summary>
            public enum PARAMETER
            {
                /// <summary>FULL</summary>
                FULL = 0,
                /// <summary>AUTO</summary>
                AUTO = 1,
                /// <summary>MANUAL</summary>
                MANUAL = 2,
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(PARAMETER Key)
            {
                // Passes FULL, AUTO and MANUAL on as 0 to 2.
                return this.GetValue((int)Key);
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(int Key)
            {
                // The enum matches RESOURCE_0402, so every int resolves to the same key there and
                // here.
                return GetValue(Key, (int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetName(typeof(PARAMETER), Key));
            }

            /// <summary>リソースを取得する(リスト)</summary>
            /// <returns>リソース文字列リスト</returns>
            public List<KeyValuePair<int, string>> GetValueList()
            {
                // Returns three pairs in value order.
                return GetValueList((int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetNames(typeof(PARAMETER)));
            }
        }

        #endregion
       
        #region AS-78プレビュー(全波長オフセット)
        /// <summary>AS-78プレビュー(全波長オフセット)</summary>
        public class RESOURCE_0407 : RESOURCE_BASIC
        {
            /// <summary>インデックス</summary>
            public enum PARAMETER
            {
                /// <summary>OFF</summary>
                OFF = 0,
                /// <summary>ON</summary>
                ON = 1,
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(PARAMETER Key)
            {
                // Forwards OFF and ON as 0 and 1.
                return this.GetValue((int)Key);
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(int Key)
            {
                // Reads RESOURCE_BASIC_OFF or RESOURCE_BASIC_ON; a key of 2 returns string.Empty.
                return GetValue(Key, (int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetName(typeof(PARAMETER), Key));
            }

            /// <summary>リソースを取得する(リスト)</summary>
            /// <returns>リソース文字列リスト</returns>
            public List<KeyValuePair<int, string>> GetValueList()
            {
                // Returns two pairs, OFF then ON.
                return GetValueList((int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetNames(typeof(PARAMETER)));
            }
        }
        #endregion

        #region AS-74プレビュー(最大値の表示)
        /// <summary>AS-74プレビュー(最大値の表示)</summary>
        public class RESOURCE_0410 : RESOURCE_BASIC
        {
            /// <summary>インデックス</summary>
            public enum PARAMETER
            {
                /// <summary>ALL</summary>
                ALL = 0,
                /// <summary>LOW</summary>
                LOW = 1,
                /// <summary>MIDDLE</summary>
                MIDDLE = 2,
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(PARAMETER Key)
            {
                // Passes ALL, LOW and MIDDLE on as 0 to 2.
                return this.GetValue((int)Key);
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(int Key)
            {
                // Key 0 reads RESOURCE_BASIC_ALL, a key also used by RESOURCE_0411, RESOURCE_0705
                // and RESOURCE_1301.
                return GetValue(Key, (int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetName(typeof(PARAMETER), Key));
            }

            /// <summary>リソースを取得する(リスト)</summary>
            /// <returns>リソース文字列リスト</returns>
            public List<KeyValuePair<int, string>> GetValueList()
            {
                // Returns three pairs in value order; RESOURCE_0704 has the same enum.
                return GetValueList((int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetNames(typeof(PARAMETER)));
            }
        }
        #endregion

        #region AS-74プレビュー(最大値の表示)
        /// <summary>AS-74プレビュー(最大値の表示)</summary>
        public class RESOURCE_0411 : RESOURCE_BASIC
        {
            /// <summary>インデックス</summary>
            public enum PARAMETER
            {
                /// <summary>ALL</summary>
                ALL = 0,
                /// <summary>MANUAL</summary>
                MANUAL = 1,
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(PARAMETER Key)
            {
                // Forwards ALL as 0 and MANUAL as 1.
                return this.GetValue((int)Key);
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(int Key)
            {
                // Key 1 reads RESOURCE_BASIC_MANUAL, the same key as MANUAL in RESOURCE_0402,
                // where its value is 2.
                return GetValue(Key, (int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetName(typeof(PARAMETER), Key));
            }

            /// <summary>リソースを取得する(リスト)</summary>
            /// <returns>リソース文字列リスト</returns>
            public List<KeyValuePair<int, string>> GetValueList()
            {
                // Returns two pairs, ALL then MANUAL.
                return GetValueList((int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetNames(typeof(PARAMETER)));
            }
        }
        #endregion

        #region AS-74プレビュー(境界条件)
        /// <summary>AS-70プレビュー(境界条件)</summary>
        public class RESOURCE_0414 : RESOURCE_BASIC
        {
            /// <summary>インデックス</summary>
            public enum PARAMETER
            {
                /// <summary>OFF</summary>
                OFF = 0,
                /// <summary>ON</summary>
                ON = 1,
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(PARAMETER Key)
            {
                // Forwards OFF and ON as 0 and 1.
                return this.GetValue((int)Key);
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(int Key)
            {
                // Reads the shared OFF/ON keys.
                return GetValue(Key, (int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetName(typeof(PARAMETER), Key));
            }

            /// <summary>リソースを取得する(リスト)</summary>
            /// <returns>リソース文字列リスト</returns>
            public List<KeyValuePair<int, string>> GetValueList()
            {
                // Returns two pairs in value order.
                return GetValueList((int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetNames(typeof(PARAMETER)));
            }
        }
        #endregion

        #region AS-72プレビュー(マルチ)

        #region AS-72プレビュー(計算対象グラフ)
        /// <summary>AS-70プレビュー(計算対象グラフ)</summary>
        public class RESOURCE_0602 : RESOURCE_BASIC
        {
            /// <summary>インデックス</summary>
            public enum PARAMETER
            {
                /// <summary>OFF</summary>
                OFF = 0,
                /// <summary>ON</summary>
                ON = 1,
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(PARAMETER Key)
            {
                // Forwards OFF and ON as 0 and 1.
                return this.GetValue((int)Key);
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(int Key)
            {
                // Same OFF/ON keys as the other two-state classes; RESOURCE_0603 reads them too.
                return GetValue(Key, (int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetName(typeof(PARAMETER), Key));
            }

            /// <summary>リソースを取得する(リスト)</summary>
            /// <returns>リソース文字列リスト</returns>
            public List<KeyValuePair<int, string>> GetValueList()
            {
                // Returns two pairs, OFF then ON.
                return GetValueList((int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetNames(typeof(PARAMETER)));
            }
        }
        #endregion

        #region AS-72プレビュー(計算結果の表示)
        /// <summary>AS-70プレビュー(計算結果の表示)</summary>
        public class RESOURCE_0603 : RESOURCE_BASIC
        {
            /// <summary>インデックス</summary>
            public enum PARAMETER
            {
                /// <summary>OFF</summary>
                OFF = 0,
                /// <summary>ON</summary>
                ON = 1,
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(PARAMETER Key)
            {
                // Forwards OFF and ON as 0 and 1.
                return this.GetValue((int)Key);
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(int Key)
            {
                // Key 0 reads RESOURCE_BASIC_OFF.
                return GetValue(Key, (int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetName(typeof(PARAMETER), Key));
            }

            /// <summary>リソースを取得する(リスト)</summary>
            /// <returns>リソース文字列リスト</returns>
            public List<KeyValuePair<int, string>> GetValueList()
            {
                // Returns two pairs in value order.
                return GetValueList((int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetNames(typeof(PARAMETER)));
            }
        }
        #endregion

        #region AS-72プレビュー(計算するグラフ)
        /// <summary>AS-70プレビュー(計算するグラフ)</summary>
        public class RESOURCE_0604 : RESOURCE_BASIC
        {
            /// <summary>インデックス</summary>
            public enum PARAMETER
            {
                /// <summary>TIME_GRAPH</summary>
                TIME_GRAPH = 0,
                /// <summary>FREQUENCY_GRAPH</summary>
                FREQUENCY_GRAPH = 1,
                /// <summary>TIME_FREQUENCY_GRAPH</summary>
                TIME_FREQUENCY_GRAPH = 2,
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(PARAMETER Key)
            {
                // Passes TIME_GRAPH, FREQUENCY_GRAPH and TIME_FREQUENCY_GRAPH on as 0 to 2.
                return this.GetValue((int)Key);
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(int Key)
            {
                // Key 0 reads RESOURCE_BASIC_TIME_GRAPH, shared with RESOURCE_0103.
                // FREQUENCY_GRAPH is its own key, distinct from FREQUENCY_GRAPH_LEFT.
                return GetValue(Key, (int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetName(typeof(PARAMETER), Key));
            }

            /// <summary>リソースを取得する(リスト)</summary>
            /// <returns>リソース文字列リスト</returns>
            public List<KeyValuePair<int, string>> GetValueList()
            {
                // Returns three pairs in value order.
                return GetValueList((int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetNames(typeof(PARAMETER)));
            }
        }
        #endregion

        #endregion
        #endregion

        #endregion

        #region AS-76(計測結果確認)

        #region AS-76(計測結果選択)
        /// <summary>AS-70プレビュー(計測ファイル選択)</summary>
        public class RESOURCE_6091 : RESOURCE_BASIC
        {
            /// <summary>インデックス</summary>
            public enum PARAMETER
            {
                /// <summary>NONE</summary>
                NONE = 0,
                /// <summary>EXISTS</summary>
                EXISTS = 1,
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(PARAMETER Key)
            {
                // Forwards NONE and EXISTS as 0 and 1.
                return this.GetValue((int)Key);
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(int Key)
            {
                // Reads RESOURCE_BASIC_NONE or RESOURCE_BASIC_EXISTS, as RESOURCE_0002 does.
                return GetValue(Key, (int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetName(typeof(PARAMETER), Key));
            }

            /// <summary>リソースを取得する(リスト)</summary>
            /// <returns>リソース文字列リスト</returns>
            public List<KeyValuePair<int, string>> GetValueList()
            {
                // Returns two pairs, NONE then EXISTS.
                return GetValueList((int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetNames(typeof(PARAMETER)));
            }
        }
        #endregion

        #region AS-76(計算結果の選択)
        /// <summary>AS-70プレビュー(計算結果の選択)</summary>
        public class RESOURCE_0612 : RESOURCE_BASIC
        {
            /// <summary>インデックス</summary>
            public enum PARAMETER
            {
                /// <summary>LP</summary>
                LP = 0,
                /// <summary>LEQ</summary>
                LEQ = 1,
                /// <summary>LE</summary>
                LE = 2,
                /// <summary>LMAX</summary>
                LMAX = 3,
                /// <summary>LMIN</summary>
                LMIN = 4,
                /// <summary>LN1</summary>
                LN1 = 5,
                /// <summary>LN2</summary>
                LN2 = 6,
                /// <summary>LN3</summary>
                LN3 = 7,
                /// <summary>LN4</summary>
                LN4 = 8,
                /// <summary>LN5</summary>
                LN5 = 9,
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(PARAMETER Key)
            {
                // Passes the ten members on as 0 to 9.
                return this.GetValue((int)Key);
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(int Key)
            {
                // Key 5 gives LN1 and reads the plain key RESOURCE_BASIC_LN1. Only the static
                // GetValueList(double[]) builds the formatted LN labels.
                return GetValue(Key, (int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetName(typeof(PARAMETER), Key));
            }

            /// <summary>リソースを取得する(リスト)</summary>
            /// <returns>リソース文字列リスト</returns>
            public List<KeyValuePair<int, string>> GetValueList()
            {
                // This list has no LN values inserted: the LN1 to LN5 entries read
                // RESOURCE_BASIC_LN1 to RESOURCE_BASIC_LN5 rather than the LN format text.
                return GetValueList((int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetNames(typeof(PARAMETER)));
            }

            /// <summary>リソースを取得する(リスト)</summary>
            /// <param name="ln">LN値</param>
            /// <returns>リソース文字列リスト</returns>
            public static List<KeyValuePair<int, string>> GetValueList(double[] ln)
            {
                // The same first pass as the parameterless GetValueList, callable without an
                // instance because the helper is static. It yields ten pairs keyed 0 to 9.
                List<KeyValuePair<int, string>> values =  GetValueList((int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetNames(typeof(PARAMETER)));

                // A null ln keeps the plain labels from the first pass, so no LN formatting is
                // attempted.
                if (ln == null)
                {
                    return values;
                }

                // The Select index i goes to GetLabel as a position; here the values run 0 to 9
                // with no gaps, so i equals n.Key. For positions 0 to 4 GetLabel reads the same
                // keys as the first pass, so only the LN1 to LN5 labels change.
                KeyValuePair<int, string>[] res = values.Select((n, i) => new KeyValuePair<int, string>(n.Key, RESOURCE_0612.GetLabel(i, ln))).ToArray();

                // The keys are those of the first pass, 0 to 9; only the Value side has been
                // rebuilt.
                return new List<KeyValuePair<int, string>>(res);
            }

            /// <summary>ラベルの文字列を生成する</summary>
            /// <param name="index">生成するインデックス</param>
            /// <param name="ln">LN値</param>
            /// <returns>生成したラベルの文字列</returns>
            public static  string GetLabel(int index, double[] ln)
            {
                              
                // index is a position in GetNames order, which here equals value order. An index
                // outside 0 to 9 throws IndexOutOfRangeException at this array access, before any
                // lookup.
                string name = System.Enum.GetNames(typeof(PARAMETER))[index];
                // lnindex is 5, LN1's value. It marks the first LN position and, through lnindex -
                // 1, the point where formatting switches.
                int lnindex = Convert.ToInt32(PARAMETER.LN1);
                // Positions 0 to 4 (LP, LEQ, LE, LMAX, LMIN) are labelled from their names alone
                // and never index ln, so ln's length does not matter for them.
                if (index < lnindex)
                {
                    // The same key a plain lookup would use; for example, index 1 reads
                    // RESOURCE_BASIC_LEQ.
                    return GetlangString(name);
                }
                
                // The LN entry's text serves as a composite format string for all five LN
                // positions; its {0} receives the ln value chosen below.
                string langString = GetlangString("LN");

                // mm is the zero-based offset into ln: index 5 gives 0 and index 9 gives 4. ln
                // must hold at least mm + 1 elements, or IndexOutOfRangeException follows.
                int mm = index - lnindex;
                // mm below 4 covers LN1 to LN4, indexes 5 to 8. Only index 9, LN5, reaches the
                // else branch, because any larger index has already failed at the GetNames access.
                if (mm < lnindex - 1)
                {
                    // The double is passed unformatted, so {0} shows its default current-culture
                    // form; for example, index 7 with ln[2] = 50 inserts "50".
                    return string.Format(langString, ln[index - lnindex]);
                }
                else
                {
                    // LN5's value is fixed to one decimal place with "0.0", in the current
                    // culture's separator; 95 becomes "95.0" and 5.04 becomes "5.0".
                    return string.Format(langString, ln[index - lnindex].ToString("0.0"));
                }
            }
        }
        #endregion

        #region AS-76(G,V)
        /// <summary>AS-70プレビュー(G,V)</summary>
        public class RESOURCE_0612_GV : RESOURCE_BASIC
        {
            /// <summary>インデックス</summary>
            public enum PARAMETER
            {
                /// <summary>GVAVE</summary>
                GVAVE = 1,
                /// <summary>GVMAX</summary>
                GVMAX = 2,
                /// <summary>GVMIN</summary>
                GVMIN = 3,
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(PARAMETER Key)
            {
                // Forwards GVAVE, GVMAX and GVMIN as 1, 2 and 3.
                return this.GetValue((int)Key);
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(int Key)
            {
                // Keys 1 to 3 find members. 0 has no member here, so GetValue(0) returns
                // string.Empty, unlike most classes, whose first member is 0.
                return GetValue(Key, (int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetName(typeof(PARAMETER), Key));
            }

            /// <summary>リソースを取得する(リスト)</summary>
            /// <returns>リソース文字列リスト</returns>
            public List<KeyValuePair<int, string>> GetValueList()
            {
                // Returns three pairs keyed 1, 2, 3, read from RESOURCE_BASIC_GVAVE,
                // RESOURCE_BASIC_GVMAX and RESOURCE_BASIC_GVMIN.
                return GetValueList((int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetNames(typeof(PARAMETER)));
            }

            /// <summary>リソースを取得する(リスト)</summary>
            /// <param name="ln">LN値</param>
            /// <returns>リソース文字列リスト</returns>
            public static List<KeyValuePair<int, string>> GetValueList(double[] ln)
            {
                // This first pass already reads each label from RESOURCE_BASIC_ plus the member
                // name.
                List<KeyValuePair<int, string>> values =  GetValueList((int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetNames(typeof(PARAMETER)));

                // A null ln returns the first pass unchanged. A non-null ln is never indexed for
                // these keys, since GetLabel only reads ln at 5 or above.
                if (ln == null) return values;

                //enumにインデックスを追加し、オリジナルを変更する
                KeyValuePair<int, string>[] res = values.Select(n => new KeyValuePair<int, string>(n.Key, RESOURCE_0612_GV.GetLabel(n.Key, ln))).ToArray();

                // A new list is returned, and the keys stay 1 to 3 while the labels are rebuilt
                // from the keys.
                return new List<KeyValuePair<int, string>>(res);

            }

            /// <summary>ラベルの文字列を生成する</summary>
            /// <param name="index">生成するインデックス</param>
            /// <param name="ln">生成するLN値</param>
            /// <returns>生成したラベルの文字列</returns>
            public static string GetLabel(int index, double[] ln)
            {

                // Here index is an enum value, not a position as in RESOURCE_0612.GetLabel. The
                // cast turns it into the member name, and an int with no member turns into its
                // digits, so 7 would read the key RESOURCE_BASIC_7.
                string name = ((PARAMETER)index).ToString();
                // Takes the threshold from RESOURCE_0612's LN1, so it is 5 even though this enum
                // has no LN members.
                int lnindex = Convert.ToInt32(RESOURCE_0612.PARAMETER.LN1);
                // Keys from GetValueList(double[]) here are 1 to 3, always below 5.
                if (index < lnindex)
                {
                    // For keys 1 to 3 this reads exactly the key the first pass read, so the
                    // rebuilt label is the same text.
                    return GetlangString(name);
                }

                // Reached only when a caller passes 5 or more directly; the LN text is then used
                // as a format string, as in RESOURCE_0612.
                string langString = GetlangString("LN");

                // Index 5 gives mm 0 and reads ln[0]; index 9 gives mm 4.
                int mm = index - lnindex;
                // mm up to 3 uses the default double format, and mm of 4 and above uses "0.0".
                // There is no upper check on index here, so index 12 reads ln[7] if ln is long
                // enough.
                if (mm < lnindex - 1)
                {
                    // For example, index 6 with ln[1] = 60 inserts "60" into {0}.
                    return string.Format(langString, ln[index - lnindex]);
                }
                else
                {
                    // For example, index 9 with ln[4] = 2.5 inserts "2.5" into {0}.
                    return string.Format(langString, ln[index - lnindex].ToString("0.0"));
                }
            }
        }
        #endregion

        #region AS-76(時間重み付け)
        /// <summary>AS-70プレビュー(時間重み付け)</summary>
        public class RESOURCE_0613 : RESOURCE_BASIC
        {
            /// <summary>インデックス</summary>
            public enum PARAMETER
            {
                /// <summary>LIN</summary>
                LIN = 0,
                /// <summary>MAX</summary>
                MAX = 1,
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(PARAMETER Key)
            {
                // Forwards LIN as 0 and MAX as 1.
                return this.GetValue((int)Key);
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(int Key)
            {
                // Key 1 reads RESOURCE_BASIC_MAX, a key separate from LMAX in RESOURCE_0612.
                return GetValue(Key, (int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetName(typeof(PARAMETER), Key));
            }

            /// <summary>リソースを取得する(リスト)</summary>
            /// <returns>リソース文字列リスト</returns>
            public List<KeyValuePair<int, string>> GetValueList()
            {
                // Returns two pairs, LIN then MAX.
                return GetValueList((int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetNames(typeof(PARAMETER)));
            }
        }
        #endregion

        #region AS-76(時間処理)
        /// <summary>AS-70プレビュー(時間処理)</summary>
        public class RESOURCE_0619 : RESOURCE_BASIC
        {
            /// <summary>インデックス</summary>
            public enum PARAMETER
            {
                /// <summary>OFF</summary>
                OFF = 0,
                /// <summary>ON</summary>
                ON = 1,
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(PARAMETER Key)
            {
                // Forwards OFF and ON as 0 and 1.
                return this.GetValue((int)Key);
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(int Key)
            {
                // Reads the shared OFF/ON keys.
                return GetValue(Key, (int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetName(typeof(PARAMETER), Key));
            }

            /// <summary>リソースを取得する(リスト)</summary>
            /// <returns>リソース文字列リスト</returns>
            public List<KeyValuePair<int, string>> GetValueList()
            {
                // Returns two pairs in value order.
                return GetValueList((int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetNames(typeof(PARAMETER)));
            }
        }
        #endregion

        #region AS-76(MC)
        /// <summary>AS-70プレビュー(MC)</summary>
        public class RESOURCE_0620 : RESOURCE_BASIC
        {
            /// <summary>インデックス</summary>
            public enum PARAMETER
            {
                /// <summary>マーカ開始時刻</summary>
                MARKER_START_TIME = 0,
                /// <summary>マーカ名称</summary>
                MARKER_NAME = 1,
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(PARAMETER Key)
            {
                // Forwards MARKER_START_TIME as 0 and MARKER_NAME as 1.
                return this.GetValue((int)Key);
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(int Key)
            {
                // The key uses the identifier, not the Japanese summary text: key 1 reads
                // RESOURCE_BASIC_MARKER_NAME.
                return GetValue(Key, (int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetName(typeof(PARAMETER), Key));
            }

            /// <summary>リソースを取得する(リスト)</summary>
            /// <returns>リソース文字列リスト</returns>
            public List<KeyValuePair<int, string>> GetValueList()
            {
                // Returns two pairs in value order.
                return GetValueList((int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetNames(typeof(PARAMETER)));
            }
        }
        #endregion

        #region AS-76(波形一部解析)
        /// <summary>AS-70プレビュー(波形一部解析)</summary>
        public class RESOURCE_6202 : RESOURCE_BASIC
        {
            /// <summary>インデックス</summary>
            public enum PARAMETER
            {
                /// <summary>Width(1)</summary>
                W_1 = 0,
                /// <summary>Width(2)</summary>
                W_2 = 1,
                /// <summary>Level(1)</summary>
                L_1 = 2,
                /// <summary>Level(2)</summary>
                L_2 = 3,
                /// <summary>Overall(1)</summary>
                O_1 = 4,
                /// <summary>Overall(2)</summary>
                O_2 = 5,
                /// <summary>Freq(1)</summary>
                F_1 = 6,
                /// <summary>Freq(2)</summary>
                F_2 = 7,
                /// <summary>Marker(1)</summary>
                M_1 = 8,
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(PARAMETER Key)
            {
                // Passes the nine members on as 0 to 8.
                return this.GetValue((int)Key);
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(int Key)
            {
                // The key comes from the short identifier, not the summary text: key 6 gives F_1
                // and reads RESOURCE_BASIC_F_1, and key 9 returns string.Empty.
                return GetValue(Key, (int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetName(typeof(PARAMETER), Key));
            }

            /// <summary>リソースを取得する(リスト)</summary>
            /// <returns>リソース文字列リスト</returns>
            public List<KeyValuePair<int, string>> GetValueList()
            {
                // Returns nine pairs, W_1 through M_1, keyed 0 to 8.
                return GetValueList((int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetNames(typeof(PARAMETER)));
            }

        }
        #endregion

        #region AS-76(補正特性)
        /// <summary>AS-70プレビュー(補正特性)</summary>
        public class RESOURCE_3001 : RESOURCE_BASIC
        {
            /// <summary>インデックス</summary>
            public enum PARAMETER
            {
                /// <summary>PROPERTIES_OF_Z</summary>
                PROPERTIES_OF_Z = 0,
                /// <summary>PROPERTIES_OF_A</summary>
                PROPERTIES_OF_A = 1,
                /// <summary>PROPERTIES_OF_C</summary>
                PROPERTIES_OF_C = 2,
                /// <summary>PROPERTIES_OF_G</summary>
                PROPERTIES_OF_G = 3,
                /// <summary>LV_VERTICAL</summary>
                LV_VERTICAL = 4,
                /// <summary>LV_HORIZON</summary>
                LV_HORIZON = 5,
                /// <summary>C_TO_A</summary>
                C_TO_A = 6,
                
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(PARAMETER Key)
            {
                // Forwards the seven members as 0 to 6, in declaration order.
                return this.GetValue((int)Key);
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(int Key)
            {
                // The values differ from RESOURCE_0302 for the same names: key 3 gives
                // PROPERTIES_OF_G here but C_TO_A there. The text follows the name, so both read
                // RESOURCE_BASIC_PROPERTIES_OF_G for G.
                return GetValue(Key, (int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetName(typeof(PARAMETER), Key));
            }

            /// <summary>リソースを取得する(リスト)</summary>
            /// <returns>リソース文字列リスト</returns>
            public List<KeyValuePair<int, string>> GetValueList()
            {
                // Returns seven pairs keyed 0 to 6, without the GV_ members of RESOURCE_0302.
                return GetValueList((int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetNames(typeof(PARAMETER)));
            }
        }
        #endregion

        #region AS-76(積分・微分設定)
        /// <summary>AS-70プレビュー(積分・微分設定)</summary>
        public class RESOURCE_3002 : RESOURCE_BASIC
        {
            /// <summary>インデックス</summary>
            public enum PARAMETER
            {
                /// <summary>SECOND_DIFFERENTIAL</summary>
                SECOND_DIFFERENTIAL = -2,
                /// <summary>FIRST_DIFFERENTIAL</summary>
                FIRST_DIFFERENTIAL = -1,
                /// <summary>NONE</summary>
                NONE = 0,
                /// <summary>FIRST_INTEGRATION</summary>
                FIRST_INTEGRATION = 1,
                /// <summary>SECOND_INTEGRATION</summary>
                SECOND_INTEGRATION = 2,
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(PARAMETER Key)
            {
                // Forwards values from -2 to 2, negatives included.
                return this.GetValue((int)Key);
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(int Key)
            {
                // Key -2 gives SECOND_DIFFERENTIAL; key -3 or 3 finds no member and returns
                // string.Empty.
                return GetValue(Key, (int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetName(typeof(PARAMETER), Key));
            }

            /// <summary>リソースを取得する(リスト)</summary>
            /// <returns>リソース文字列リスト</returns>
            public List<KeyValuePair<int, string>> GetValueList()
            {
                // As in RESOURCE_0304, unsigned sorting puts the negatives last: NONE,
                // FIRST_INTEGRATION, SECOND_INTEGRATION, SECOND_DIFFERENTIAL, FIRST_DIFFERENTIAL.
                return GetValueList((int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetNames(typeof(PARAMETER)));
            }
        }
        #endregion

        #region AS-76(ウインドウ)

        #region AS-7001 測定ウィンドウ
        /// <summary>AS-70プレビュー(時間処理)</summary>
        public class RESOURCE_7001 : RESOURCE_BASIC
        {
            /// <summary>インデックス</summary>
            public enum PARAMETER
            {
                /// <summary>NONE</summary>
                NONE = 0,               //オリジナル
                /// <summary>OCTAVE_ANALYZE</summary>
                OCTAVE_ANALYZE = 1,     //オクターブ分析
                /// <summary>FFT_ANALYZE</summary>
                FFT_ANALYZE = 2,          //FFT分析
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(PARAMETER Key)
            {
                // Forwards NONE, OCTAVE_ANALYZE and FFT_ANALYZE as 0 to 2.
                return this.GetValue((int)Key);
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(int Key)
            {
                // The enum matches RESOURCE_0305, so key 2 reads RESOURCE_BASIC_FFT_ANALYZE in
                // both.
                return GetValue(Key, (int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetName(typeof(PARAMETER), Key));
            }

            /// <summary>リソースを取得する(リスト)</summary>
            /// <returns>リソース文字列リスト</returns>
            public List<KeyValuePair<int, string>> GetValueList()
            {
                // Returns three pairs in value order.
                return GetValueList((int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetNames(typeof(PARAMETER)));
            }
        }
        #endregion

        #region AS-7002 測定モード変更
        /// <summary>AS-70プレビュー(時間処理)</summary>
        public class RESOURCE_7002 : RESOURCE_BASIC
        {
            /// <summary>インデックス</summary>
            public enum PARAMETER
            {
                /// <summary>GRAPH</summary>
                GRAPH = 0,
                /// <summary>LIST</summary>
                LIST = 1,
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(PARAMETER Key)
            {
                // Forwards GRAPH as 0 and LIST as 1.
                return this.GetValue((int)Key);
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(int Key)
            {
                // Key 1 gives LIST and reads RESOURCE_BASIC_LIST, the same key as LIST in
                // RESOURCE_0103, where its value is 3.
                return GetValue(Key, (int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetName(typeof(PARAMETER), Key));
            }

            /// <summary>リソースを取得する(リスト)</summary>
            /// <returns>リソース文字列リスト</returns>
            public List<KeyValuePair<int, string>> GetValueList()
            {
                // Returns two pairs, GRAPH then LIST.
                return GetValueList((int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetNames(typeof(PARAMETER)));
            }
        }
        #endregion

        #region AS-701プレビュー(補正特性)
        /// <summary>AS-70プレビュー(補正特性)</summary>
        public class RESOURCE_701 : RESOURCE_BASIC
        {
            /// <summary>インデックス</summary>
            public enum PARAMETER
            {
                /// <summary>A</summary>
                A = 0,
                /// <summary>B</summary>
                B = 1,
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(PARAMETER Key)
            {
                // Forwards A as 0 and B as 1.
                return this.GetValue((int)Key);
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(int Key)
            {
                // Key 0 reads RESOURCE_BASIC_A and key 1 reads RESOURCE_BASIC_B.
                return GetValue(Key, (int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetName(typeof(PARAMETER), Key));
            }

            /// <summary>リソースを取得する(リスト)</summary>
            /// <returns>リソース文字列リスト</returns>
            public List<KeyValuePair<int, string>> GetValueList()
            {
                // RESOURCE_0701 declares the same A/B enum without these methods. For it only the
                // inherited GetValueList(Type) applies, and passing
                // typeof(RESOURCE_0701.PARAMETER) yields the same two pairs as this list.
                return GetValueList((int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetNames(typeof(PARAMETER)));
            }
        }
        #endregion

        #region AS-70プレビュー(時間処理)
        /// <summary>AS-70プレビュー(時間処理)</summary>
        public class RESOURCE_0704 : RESOURCE_BASIC
        {
            /// <summary>インデックス</summary>
            public enum PARAMETER
            {
                /// <summary>ALL</summary>
                ALL = 0,
                /// <summary>LOW</summary>
                LOW = 1,
                /// <summary>MIDDLE</summary>
                MIDDLE = 2,
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(PARAMETER Key)
            {
                // Forwards ALL, LOW and MIDDLE as 0 to 2.
                return this.GetValue((int)Key);
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(int Key)
            {
                // Key 1 reads RESOURCE_BASIC_LOW, shared with RESOURCE_0410.
                return GetValue(Key, (int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetName(typeof(PARAMETER), Key));
            }

            /// <summary>リソースを取得する(リスト)</summary>
            /// <returns>リソース文字列リスト</returns>
            public List<KeyValuePair<int, string>> GetValueList()
            {
                // Returns three pairs in value order.
                return GetValueList((int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetNames(typeof(PARAMETER)));
            }
        }
        #endregion

        #region AS-70プレビュー(最大値の表示)
        /// <summary>AS-74プレビュー(最大値の表示)</summary>
        public class RESOURCE_0705 : RESOURCE_BASIC
        {
            /// <summary>インデックス</summary>
            public enum PARAMETER
            {
                /// <summary>ALL</summary>
                ALL = 0,
                /// <summary>MANUAL</summary>
                MANUAL = 1,
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(PARAMETER Key)
            {
                // Forwards ALL as 0 and MANUAL as 1.
                return this.GetValue((int)Key);
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(int Key)
            {
                // The enum matches RESOURCE_0411; key 1 reads RESOURCE_BASIC_MANUAL.
                return GetValue(Key, (int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetName(typeof(PARAMETER), Key));
            }

            /// <summary>リソースを取得する(リスト)</summary>
            /// <returns>リソース文字列リスト</returns>
            public List<KeyValuePair<int, string>> GetValueList()
            {
                // Returns two pairs, ALL then MANUAL.
                return GetValueList((int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetNames(typeof(PARAMETER)));
            }
        }
        #endregion

        #region AS-70プレビュー(境界条件)
        /// <summary>AS-70プレビュー(境界条件)</summary>
        public class RESOURCE_0708 : RESOURCE_BASIC
        {
            /// <summary>インデックス</summary>
            public enum PARAMETER
            {
                /// <summary>OFF</summary>
                OFF = 0,
                /// <summary>ON</summary>
                ON = 1,
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(PARAMETER Key)
            {
                // Forwards OFF and ON as 0 and 1.
                return this.GetValue((int)Key);
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(int Key)
            {
                // Reads the shared OFF/ON keys.
                return GetValue(Key, (int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetName(typeof(PARAMETER), Key));
            }

            /// <summary>リソースを取得する(リスト)</summary>
            /// <returns>リソース文字列リスト</returns>
            public List<KeyValuePair<int, string>> GetValueList()
            {
                // Returns two pairs in value order.
                return GetValueList((int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetNames(typeof(PARAMETER)));
            }
        }
        #endregion
        #endregion


        #endregion

        #region AS-80(レイアウト登録設定)

        #region プロジェクトオプション
        /// <summary>AS-80プロジェクトオプション</summary>
        public class RESOURCE_1203 : RESOURCE_BASIC
        {
            /// <summary>インデックス</summary>
            public enum PARAMETER
            {
                /// <summary>使用しない</summary>
                NOT_USE = 0,
                /// <summary>使用</summary>
                USE = 1,
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(PARAMETER Key)
            {
                // Forwards NOT_USE as 0 and USE as 1.
                return this.GetValue((int)Key);
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(int Key)
            {
                // Key 0 reads RESOURCE_BASIC_NOT_USE, a key distinct from OFF even though both are
                // the 0 value of a two-state enum.
                return GetValue(Key, (int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetName(typeof(PARAMETER), Key));
            }

            /// <summary>リソースを取得する(リスト)</summary>
            /// <returns>リソース文字列リスト</returns>
            public List<KeyValuePair<int, string>> GetValueList()
            {
                // Returns two pairs, NOT_USE then USE.
                return GetValueList((int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetNames(typeof(PARAMETER)));
            }
        }
        #endregion
        #endregion

        #region AS-85(保証)

        #region 保証機能のメインメニュー
        /// <summary>保証機能のメインメニュー</summary>
        public class RESOURCE_1301 : RESOURCE_BASIC
        {
            /// <summary>インデックス</summary>
            public enum PARAMETER
            {
                /// <summary>全区間</summary>
                ALL = 0,
                /// <summary>冒頭5分間</summary>
                START_FIVE_MIN = 1,
                /// <summary>最後5分間</summary>
                LAST_FIVE_MIN = 2,
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(PARAMETER Key)
            {
                // Forwards ALL, START_FIVE_MIN and LAST_FIVE_MIN as 0 to 2.
                return this.GetValue((int)Key);
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(int Key)
            {
                // Key 0 reads RESOURCE_BASIC_ALL, the same entry as ALL in RESOURCE_0410 and
                // RESOURCE_0411; key 2 reads RESOURCE_BASIC_LAST_FIVE_MIN.
                return GetValue(Key, (int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetName(typeof(PARAMETER), Key));
            }

            /// <summary>リソースを取得する(リスト)</summary>
            /// <returns>リソース文字列リスト</returns>
            public List<KeyValuePair<int, string>> GetValueList()
            {
                // Returns three pairs in value order.
                return GetValueList((int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetNames(typeof(PARAMETER)));
            }
        }
        #endregion

        #endregion

        #region AS-89(設定)

        #region AS-89(境界条件：PN32)
        /// <summary>AS-89(境界条件：PN32)</summary>
        public class RESOURCE_1401 : RESOURCE_BASIC
        {
            /// <summary>インデックス</summary>
            public enum PARAMETER
            {
                /// <summary>OFF</summary>
                OFF = 0,
                /// <summary>ON</summary>
                ON = 1,
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(PARAMETER Key)
            {
                // Forwards OFF and ON as 0 and 1.
                return this.GetValue((int)Key);
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(int Key)
            {
                // Reads the shared OFF/ON keys.
                return GetValue(Key, (int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetName(typeof(PARAMETER), Key));
            }

            /// <summary>リソースを取得する(リスト)</summary>
            /// <returns>リソース文字列リスト</returns>
            public List<KeyValuePair<int, string>> GetValueList()
            {
                // Returns two pairs, OFF then ON.
                return GetValueList((int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetNames(typeof(PARAMETER)));
            }

        }
        #endregion

        #endregion

        #region AS-70A(出力)

        #region 常時出力形式
        /// <summary>AS-70A(常時出力形式)</summary>
        public class RESOURCE_1501 : RESOURCE_BASIC
        {
            /// <summary>インデックス</summary>
            public enum PARAMETER
            {
                /// <summary>テキスト形式</summary>
                TXT = 0,
                /// <summary>波形形式</summary>
                WAVE = 1,
                /// <summary>AS-60互換形式</summary>
                AS60 = 2,
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(PARAMETER Key)
            {
                // Forwards TXT, WAVE and AS60 as 0 to 2.
                return this.GetValue((int)Key);
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(int Key)
            {
                // Key 1 gives WAVE and reads RESOURCE_BASIC_WAVE, shared with RESOURCE_0401, where
                // WAVE is 0.
                return GetValue(Key, (int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetName(typeof(PARAMETER), Key));
            }

            /// <summary>リソースを取得する(リスト)</summary>
            /// <returns>リソース文字列リスト</returns>
            public List<KeyValuePair<int, string>> GetValueList()
            {
                // Returns three pairs in value order.
                return GetValueList((int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetNames(typeof(PARAMETER)));
            }
        }

        #endregion

        #region AS-70プレビュー(マルチ)
        #region AS-72プレビュー(波形記録)
        /// <summary>AS-70プレビュー(波形記録)</summary>
        public class RESOURCE_1502 : RESOURCE_BASIC
        {
            /// <summary>インデックス</summary>
            public enum PARAMETER
            {
                /// <summary>OFF</summary>
                OFF = 0,
                /// <summary>ON</summary>
                ON = 1,
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(PARAMETER Key)
            {
                // Forwards OFF and ON as 0 and 1.
                return this.GetValue((int)Key);
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(int Key)
            {
                // Reads the shared OFF/ON keys; RESOURCE_1507 reads the same two.
                return GetValue(Key, (int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetName(typeof(PARAMETER), Key));
            }

            /// <summary>リソースを取得する(リスト)</summary>
            /// <returns>リソース文字列リスト</returns>
            public List<KeyValuePair<int, string>> GetValueList()
            {
                // Returns two pairs in value order.
                return GetValueList((int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetNames(typeof(PARAMETER)));
            }
        }
        #endregion
        
        #region AS-70プレビュー(波形記録)
        /// <summary>AS-70プレビュー(波形記録)</summary>
        public class RESOURCE_1507 : RESOURCE_BASIC
        {
            /// <summary>インデックス</summary>
            public enum PARAMETER
            {
                /// <summary>OFF</summary>
                OFF = 0,
                /// <summary>ON</summary>
                ON = 1,
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(PARAMETER Key)
            {
                // Forwards OFF and ON as 0 and 1.
                return this.GetValue((int)Key);
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(int Key)
            {
                // Same keys and thus the same text as RESOURCE_1502.
                return GetValue(Key, (int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetName(typeof(PARAMETER), Key));
            }

            /// <summary>リソースを取得する(リスト)</summary>
            /// <returns>リソース文字列リスト</returns>
            public List<KeyValuePair<int, string>> GetValueList()
            {
                // Returns two pairs, OFF then ON.
                return GetValueList((int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetNames(typeof(PARAMETER)));
            }
        }
        #endregion

        #region 出力ファイルの分割単位
        /// <summary>AS70-Aの出力ファイルの分割単位</summary>
        public class RESOURCE_1505 : RESOURCE_BASIC
        {
            /// <summary>インデックス</summary>
            public enum PARAMETER
            {
                /// <summary>ミリ秒</summary>
                MS = 1,
                /// <summary>秒</summary>
                SEC = 2,
                /// <summary>分</summary>
                MIN = 3,
                /// <summary>時間</summary>
                H = 4,
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(PARAMETER Key)
            {
                // Forwards the member's value, which starts at 1: MS is 1 and H is 4.
                return this.GetValue((int)Key);
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(int Key)
            {
                // Key 0 has no member and returns string.Empty; key 4 gives H and reads
                // RESOURCE_BASIC_H.
                return GetValue(Key, (int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetName(typeof(PARAMETER), Key));
            }

            /// <summary>リソースを取得する(リスト)</summary>
            /// <returns>リソース文字列リスト</returns>
            public List<KeyValuePair<int, string>> GetValueList()
            {
                // Returns four pairs keyed 1 to 4, so list position i holds key i + 1.
                return GetValueList((int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetNames(typeof(PARAMETER)));
            }
        }
        #endregion

        #endregion
        #endregion

        #region AS-61(常時記録・演算)

        #region エンコード
        /// <summary>AS-61(常時記録・演算)エンコード</summary>
        public class RESOURCE_1601 : RESOURCE_BASIC
        {
            /// <summary>インデックス</summary>
            public enum PARAMETER
            {
                /// <summary>Shift_JIS (推奨)</summary>
                SHIFT_JIS_RECOMMEND = 0,
                /// <summary>UTF-8 (非推奨)</summary>
                UTF_8 = 1,
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(PARAMETER Key)
            {
                // Forwards SHIFT_JIS_RECOMMEND as 0 and UTF_8 as 1.
                return this.GetValue((int)Key);
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(int Key)
            {
                // Key 1 reads RESOURCE_BASIC_UTF_8; the key uses the identifier's underscore, not
                // the hyphen in the summary.
                return GetValue(Key, (int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetName(typeof(PARAMETER), Key));
            }

            /// <summary>リソースを取得する(リスト)</summary>
            /// <returns>リソース文字列リスト</returns>
            public List<KeyValuePair<int, string>> GetValueList()
            {
                // Returns two pairs in value order.
                return GetValueList((int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetNames(typeof(PARAMETER)));
            }
        }
        #endregion

        #region 区切り文字
        /// <summary>AS-61(常時記録・演算)区切り文字</summary>
        public class RESOURCE_1602 : RESOURCE_BASIC
        {
            /// <summary>インデックス</summary>
            public enum PARAMETER
            {
                /// <summary>CSV</summary>
                CSV = 0,
                /// <summary>TSV</summary>
                TSV = 1,
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(PARAMETER Key)
            {
                // Forwards CSV as 0 and TSV as 1.
                return this.GetValue((int)Key);
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(int Key)
            {
                // Key 0 reads RESOURCE_BASIC_CSV.
                return GetValue(Key, (int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetName(typeof(PARAMETER), Key));
            }

            /// <summary>リソースを取得する(リスト)</summary>
            /// <returns>リソース文字列リスト</returns>
            public List<KeyValuePair<int, string>> GetValueList()
            {
                // Returns two pairs, CSV then TSV.
                return GetValueList((int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetNames(typeof(PARAMETER)));
            }
        }
        #endregion

        #endregion

        #region AS-62(設定CSV&Text)

        #region 時刻データ記録方式
        /// <summary>AS-62(設定CSV&Text)時刻データ記録方式</summary>
        public class RESOURCE_2001 : RESOURCE_BASIC
        {
            /// <summary>インデックス</summary>
            public enum PARAMETER
            {
                /// <summary>保証時刻からの経過時間で記録する</summary>
                ELAPSED_TIME = 0,
                /// <summary>絶対時刻で記録する</summary>
                ABSOLUTE_TIME = 1,
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(PARAMETER Key)
            {
                // Forwards ELAPSED_TIME as 0 and ABSOLUTE_TIME as 1.
                return this.GetValue((int)Key);
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(int Key)
            {
                // Key 1 reads RESOURCE_BASIC_ABSOLUTE_TIME.
                return GetValue(Key, (int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetName(typeof(PARAMETER), Key));
            }

            /// <summary>リソースを取得する(リスト)</summary>
            /// <returns>リソース文字列リスト</returns>
            public List<KeyValuePair<int, string>> GetValueList()
            {
                // Returns two pairs in value order.
                return GetValueList((int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetNames(typeof(PARAMETER)));
            }
        }
        #endregion

        #region 日付形式
        /// <summary>AS-62(設定CSV&Text)日付形式</summary>
        public class RESOURCE_2002 : RESOURCE_BASIC
        {
            /// <summary>インデックス</summary>
            public enum PARAMETER
            {
                /// <summary>YYYY_MM_DD</summary>
                YYYY_MM_DD = 0,
                /// <summary>DD_MM_YYYY</summary>
                DD_MM_YYYY = 1,
                /// <summary>MM_DD_YYYY</summary>
                MM_DD_YYYY = 2,
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(PARAMETER Key)
            {
                // Forwards the three date layouts as 0 to 2.
                return this.GetValue((int)Key);
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(int Key)
            {
                // Key 2 gives MM_DD_YYYY and reads RESOURCE_BASIC_MM_DD_YYYY.
                return GetValue(Key, (int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetName(typeof(PARAMETER), Key));
            }

            /// <summary>リソースを取得する(リスト)</summary>
            /// <returns>リソース文字列リスト</returns>
            public List<KeyValuePair<int, string>> GetValueList()
            {
                // Returns three pairs in value order.
                return GetValueList((int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetNames(typeof(PARAMETER)));
            }
        }
        #endregion

        #region 小数点
        /// <summary>AS-62(設定CSV&Text)小数点</summary>
        public class RESOURCE_2003 : RESOURCE_BASIC
        {
            /// <summary>インデックス</summary>
            public enum PARAMETER
            {
                /// <summary>ドット(.)</summary>
                DOT = 0,
                /// <summary>コンマ(,)</summary>
                COMMA = 1,
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(PARAMETER Key)
            {
                // Forwards DOT as 0 and COMMA as 1.
                return this.GetValue((int)Key);
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(int Key)
            {
                // Key 1 reads RESOURCE_BASIC_COMMA.
                return GetValue(Key, (int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetName(typeof(PARAMETER), Key));
            }

            /// <summary>リソースを取得する(リスト)</summary>
            /// <returns>リソース文字列リスト</returns>
            public List<KeyValuePair<int, string>> GetValueList()
            {
                // Returns two pairs, DOT then COMMA.
                return GetValueList((int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetNames(typeof(PARAMETER)));
            }
        }
        #endregion

        #endregion
        
        #region AS-78(データ確認)

        #region AS-78(Y軸種類)
        /// <summary>AS-70プレビュー(Y軸種類)</summary>
        public class RESOURCE_0701 : RESOURCE_BASIC
        {
            /// <summary>インデックス</summary>
            public enum PARAMETER
            {
                /// <summary>A</summary>
                A = 0,
                /// <summary>B</summary>
                B = 1,
            }
        }
        #endregion

        #region  AS-78プレビュー(全波長オフセット)
        /// <summary>AS-78プレビュー(全波長オフセット)</summary>
        public class RESOURCE_0700 : RESOURCE_BASIC
        {
            /// <summary>インデックス</summary>
            public enum PARAMETER
            {
                /// <summary>MINIMIZE</summary>
                MINIMIZE = 0,
                /// <summary>STANDARD</summary>
                STANDARD = 1,
                /// <summary>MAXIMIZE</summary>
                MAXIMIZE = 2,
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(PARAMETER Key)
            {
                // Forwards MINIMIZE, STANDARD and MAXIMIZE as 0 to 2.
                return this.GetValue((int)Key);
            }

            /// <summary>リソースを取得する</summary>
            /// <param name="Key">キー</param>
            /// <returns>リソース文字列</returns>
            public string GetValue(int Key)
            {
                // The enum matches RESOURCE_0001, so key 1 reads RESOURCE_BASIC_STANDARD in both
                // classes.
                return GetValue(Key, (int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetName(typeof(PARAMETER), Key));
            }

            /// <summary>リソースを取得する(リスト)</summary>
            /// <returns>リソース文字列リスト</returns>
            public List<KeyValuePair<int, string>> GetValueList()
            {
                // Returns three pairs in value order, the same keys as RESOURCE_0001's list.
                return GetValueList((int[])(object)System.Enum.GetValues(typeof(PARAMETER)), System.Enum.GetNames(typeof(PARAMETER)));
            }
        }
        #endregion
        #endregion
        #endregion
        #endregion
    }
}
