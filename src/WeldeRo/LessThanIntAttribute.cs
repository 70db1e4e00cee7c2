/*
 * Stores an int upper bound plus an inclusive flag; the attribute holds data only and enforces
 * nothing.
 */
using UnityEngine;

namespace WeldeRo {
    public class LessThanIntAttribute : PropertyAttribute {

        public int lessThanInteger;
        public bool inclusive;

        public LessThanIntAttribute( int lessThanInteger, bool inclusive ) {
            this.lessThanInteger = lessThanInteger;
            this.inclusive = inclusive;
        }
    }
}
