/*
 * A data-free marker attribute; code reading fields tests only whether it is present.
 */
using UnityEngine;

namespace WeldeRo {
    public class ReadOnlyInInspectorAttribute : PropertyAttribute {
        public ReadOnlyInInspectorAttribute() { }
    }
}
