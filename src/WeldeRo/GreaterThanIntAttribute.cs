/*
 * Holds an int lower bound and an inclusive flag as data for editor code to read; it checks
 * nothing itself.
 */
using UnityEngine;

namespace WeldeRo {
    public class GreaterThanIntAttribute : PropertyAttribute {

        public int greaterThanInteger;
        public bool inclusive;

        public GreaterThanIntAttribute( int greaterThanInteger, bool inclusive ) {
            this.greaterThanInteger = greaterThanInteger;
            this.inclusive = inclusive;
        }
    }
}
