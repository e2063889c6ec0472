/*
 * Builds Unity Keyframes with chosen left and right tangent modes by editing the struct's
 * non-public m_TangentMode int through reflection. In that int, bit 0 is the broken flag, bits 1–2
 * hold the left mode and bits 3–4 hold the right mode. GetNew boxes a new Keyframe, marks it
 * broken, writes both sides through SetKeyTangentMode, then unboxes it and gives any Stepped side
 * an infinite tangent.
 */
using UnityEngine;

using System;
using System.Reflection;

namespace CurveExtended {
    public class KeyframeUtil {

        public static Keyframe GetNew(float time, float value, TangentMode leftAndRight) {
            return GetNew(time, value, leftAndRight, leftAndRight);
        }

        public static Keyframe GetNew(float time, float value, TangentMode left, TangentMode right) {
            // Kept as an object so the reflection setters all write into this one boxed copy; a
            // Keyframe passed by value would only change a copy.
            object kf = new Keyframe(time, value);
            SetKeyBroken(kf, true);
            SetKeyTangentMode(kf, 0, left);
            SetKeyTangentMode(kf, 1, right);

            Keyframe ret = (Keyframe)kf;
            if(left == TangentMode.Stepped) {
                ret.inTangent = Mathf.Infinity;
            }
            if (right == TangentMode.Stepped) {
                ret.outTangent = Mathf.Infinity;
            }

            return ret;
        }
        public static void SetKeyTangentMode(object keyframe, int leftRight, TangentMode mode) {
            Type type = typeof(Keyframe);
            FieldInfo field = type.GetField("m_TangentMode", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);

            int tangentMode = (int)field.GetValue(keyframe);
            if (leftRight == 0) {
                // 0 left
                tangentMode = tangentMode & -7;//0xfffffff9
                tangentMode = tangentMode | ((int)mode << 1);
            } else {
                // 1 right
                tangentMode = tangentMode & -25;//0xffffffe7 
                tangentMode = tangentMode | ((int)mode << 3);
            }
            
            field.SetValue(keyframe, tangentMode);
            // Reads the side back through the int overload; a mode above 3 does not fit in two
            // bits, so the values differ and only a log line results.
            if(GetKeyTangentMode(tangentMode, leftRight) != mode) {
                Debug.Log("bug");
            }
        }
        public static TangentMode GetKeyTangentMode(int tangentMode, int leftRight) {
            if (leftRight == 0)
                return (TangentMode)((tangentMode & 6) >> 1);
            return (TangentMode)((tangentMode & 24) >> 3);
        }
        public static TangentMode GetKeyTangentMode(Keyframe keyframe, int leftRight) {
            Type type = typeof(Keyframe);
            FieldInfo field = type.GetField("m_TangentMode", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);

            int tangentMode = (int)field.GetValue(keyframe);
            if (leftRight == 0)
                return (TangentMode)((tangentMode & 6) >> 1);
            return (TangentMode)((tangentMode & 24) >> 3);
        }
        /// <summary>
        /// Only bit 0 changes: OR with 1 sets it, AND with -2 clears it and keeps the rest.
        /// </summary>
        public static void SetKeyBroken(object keyframe, bool broken) {
            Type type = typeof(Keyframe);
            FieldInfo field = type.GetField("m_TangentMode", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);

            int tangentMode = (int)field.GetValue(keyframe);
            if (broken)
                tangentMode |= 1;
            else
                tangentMode &= -2;
            field.SetValue(keyframe, tangentMode);
        }
    }
}
