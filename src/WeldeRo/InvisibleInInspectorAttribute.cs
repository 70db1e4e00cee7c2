/*
 * A marker attribute with no data; only its presence on a field carries meaning.
 */
using UnityEngine;

namespace WeldeRo {
    public class InvisibleInInspectorAttribute : PropertyAttribute {
        public InvisibleInInspectorAttribute() { }
    }
}
