// Stand-in for Hyper.ComponentModel (HyperDescriptor): registering a type keeps the framework's own reflection-based property descriptors.
using System;

namespace Hyper.ComponentModel
{
    public static class HyperTypeDescriptionProvider
    {
        /// <summary>
        /// The real provider swaps in compiled property accessors for speed; here the type keeps its
        /// ordinary TypeDescriptor, which gives the same values.
        /// </summary>
        public static void Add(Type type)
        {
        }
    }
}
