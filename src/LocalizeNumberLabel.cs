/*
 * Stores an Int, UInt or Double choice on an object that must carry a UILabel; its Start does
 * nothing.
 */
using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class LocalizeNumberLabel : MonoBehaviour
{
    public NumberType	numberType;

    public enum NumberType
    {
        Int, UInt, Double
    }

    void Start()
    {
    }
}
