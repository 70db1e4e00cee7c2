/*
 * Stores a float upper bound plus an inclusive flag; the attribute holds data only and enforces
 * nothing.
 */
using UnityEngine;

namespace WeldeRo {
    public class LessThanFloatAttribute : PropertyAttribute {

        public float lessThanFloat;
        public bool inclusive;

        public LessThanFloatAttribute( float lessThanFloat, bool inclusive ) {
            this.lessThanFloat = lessThanFloat;
            this.inclusive = inclusive;
        }
    }
}
