using UnityEngine;

namespace KV
{
    /// <summary>
    /// Inspector attribute, shows a field when an enum field is (or is not) one of some values.
    /// </summary>
    public class VisibilityWithEnumAttribute : PropertyAttribute
    {
        public string enumName;
        public VEOperator vEOperator;
        public int[] enumValues;

        public VisibilityWithEnumAttribute(string enumName, bool isEqual, params int[] enumValues)
            : this(enumName, isEqual ? VEOperator.Equal : VEOperator.NotEqual, enumValues)
        {
        }

        public VisibilityWithEnumAttribute(string enumName, VEOperator vEOperator, params int[] enumValues)
        {
            this.enumName = enumName;
            this.vEOperator = vEOperator;
            this.enumValues = enumValues;
        }
    }
}
