using UnityEngine;

namespace KV
{
    /// <summary>
    /// Inspector attribute, shows a field when both a bool and an enum field match.
    /// </summary>
    public class VisibilityWithBoolAndEnumAttribute : PropertyAttribute
    {
        public string boolName;
        public bool boolValue;
        public string enumName;
        public bool isEqual;
        public int[] enumValues;

        public VisibilityWithBoolAndEnumAttribute(string boolName, bool boolValue, string enumName, bool isEqual, params int[] enumValues)
        {
            this.boolName = boolName;
            this.boolValue = boolValue;
            this.enumName = enumName;
            this.isEqual = isEqual;
            this.enumValues = enumValues;
        }
    }
}
