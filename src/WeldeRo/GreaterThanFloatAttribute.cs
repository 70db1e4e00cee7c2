/*
 * Holds a float lower bound and an inclusive flag as data for editor code to read; it checks
 * nothing itself.
 */
using UnityEngine;

namespace WeldeRo {
    public class GreaterThanFloatAttribute : PropertyAttribute {

        public float greaterThanFloat;
        public bool inclusive;

        public GreaterThanFloatAttribute( float greaterThanFloat, bool inclusive ) {
            this.greaterThanFloat = greaterThanFloat;
            this.inclusive = inclusive;
        }
    }
}
