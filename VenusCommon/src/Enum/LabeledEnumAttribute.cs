/*
 * An attribute that attaches one text label to an enum field. It also has static helpers for
 * ProductTypes. GetLabel finds a value's field by its name through reflection and returns that
 * field's label. IsDefined passes each ProductTypes value to GetLabel and stops at the first label
 * equal to the given text.
 */
using System;

namespace VenusCommon.Enum
{
    /// <summary>
    /// 
    /// LabeledEnumAttributeクラスは<br/>
    /// Enumに属性を自由に定義できるようにするクラス。
    /// 
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false, Inherited = false)]
    public class LabeledEnumAttribute : Attribute
    {
        private string label = null;

        public LabeledEnumAttribute( string label )
        {
            this.label = label;
        }

        
        /// <summary>
        /// プロダクトタイプの値に対するラベルを取得~
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string GetLabel( ProductTypes value )
        {
            Type type = value.GetType();
            string name = System.Enum.GetName( type, value );
            // Every ProductTypes member must carry this attribute, because an unlabelled field
            // gives an empty array and attrs[0] then throws IndexOutOfRangeException.
            LabeledEnumAttribute[] attrs = ( LabeledEnumAttribute[] ) type.GetField( name )
                .GetCustomAttributes( typeof( LabeledEnumAttribute ), false );
            return attrs[ 0 ].label;
        }


        /// <summary>
        /// PTに当たる文字列か否か
        /// </summary>
        /// <param name="text">検査対象文字列文字列</param>
        /// <returns>PT対応文字列ならばtrue、以外ではfalse。</returns>
        public static bool IsDefined( string text )
        {
            bool retVal = false;
            
            //名前を使って、属性の値を取得する
            string[] names = System.Enum.GetNames( typeof( ProductTypes ) );
            // The loop runs over all ProductTypes values, so IsDefined cannot succeed on a member
            // whose label is missing.
            foreach ( ProductTypes type in System.Enum.GetValues( typeof( ProductTypes ) ) )
            {
                // String == compares content case-sensitively, so text must match a label
                // character for character.
                if ( LabeledEnumAttribute.GetLabel( type ) == text)
                {
                    retVal = true;
                    break;
                }
            }

            return retVal;
        }

    }



}
