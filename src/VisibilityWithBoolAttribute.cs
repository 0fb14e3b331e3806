// KV.VisibilityWithBool: inspector attribute, shows a field when a bool field has a value.
using UnityEngine;

namespace KV
{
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
