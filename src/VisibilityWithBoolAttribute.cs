using UnityEngine;

namespace KV
{
    /// <summary>
    /// Inspector attribute, shows a field when a bool field has a value.
    /// </summary>
    public class VisibilityWithBoolAttribute : PropertyAttribute
    {
        public string boolName;
        public bool boolValue;

        public VisibilityWithBoolAttribute(string boolName, bool boolValue = true)
        {
            this.boolName = boolName;
            this.boolValue = boolValue;
        }
    }
}
