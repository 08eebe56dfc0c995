/*
 * Defines a value key that pairs a string name with an integer id, so that two keys are equal only
 * when both fields match and the key can index hashed collections such as Dictionary.
 */
using System;
using UnityEngine;

namespace Asset
{
    /// <summary>
    /// 画像ロード
    /// </summary>
    public class ImageLoader
    {
        public struct Key : System.IEquatable<Key>
        {
            public string name;
            public int id;
            public Key(string name, int id)
            {
                this.name = name;
                this.id = id;
            }
            public override int GetHashCode()
            {
                // The hash combines both fields with XOR, so keys that Equals treats as equal
                // always produce equal hashes.
                return name.GetHashCode() ^ id.GetHashCode();
            }
            public bool Equals(Key other)
            {
                return (this.name == other.name) && (this.id == other.id);
            }
            public override bool Equals(object obj)
            {
                return this.Equals((Key)obj);
            }
        }
    }
}
