// Stand-in for Il2CppInterop (the IL2CPP interop layer BepInEx ships) and the Il2CppSystem types the plug-in calls.
// Under this stand-in every "IL2CPP object" is a plain managed object: casts are managed casts and arrays are managed arrays.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Il2CppInterop.Runtime.InteropTypes
{
    public class Il2CppObjectBase
    {
        public Il2CppObjectBase() { }
        public Il2CppObjectBase(IntPtr pointer) { }

        /// <summary>The object as T, or null when it is not one.</summary>
        public T TryCast<T>() where T : Il2CppObjectBase => this as T;
    }
}

namespace Il2CppInterop.Runtime.InteropTypes.Arrays
{
    public class Il2CppArrayBase<T> : IEnumerable<T>
    {
        protected readonly T[] Items;
        public Il2CppArrayBase(T[] items) { Items = items; }
        public int Length => Items.Length;
        public T this[int index] { get => Items[index]; set => Items[index] = value; }
        public IEnumerator<T> GetEnumerator() => ((IEnumerable<T>)Items).GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => Items.GetEnumerator();
        public static implicit operator T[](Il2CppArrayBase<T> array) => array?.Items;
    }

    public class Il2CppReferenceArray<T> : Il2CppArrayBase<T> where T : Il2CppObjectBase
    {
        public Il2CppReferenceArray(long size) : base(new T[size]) { }
        public Il2CppReferenceArray(T[] items) : base(items) { }
        public static implicit operator Il2CppReferenceArray<T>(T[] items) => items == null ? null : new Il2CppReferenceArray<T>(items);
    }
}

namespace Il2CppInterop.Runtime
{
    public static class Il2CppType
    {
        public static Il2CppSystem.Type Of<T>() => new Il2CppSystem.Type(typeof(T));
    }
}

namespace Il2CppInterop.Runtime.Injection
{
    public static class ClassInjector
    {
        static readonly HashSet<Type> Registered = new HashSet<Type>();

        /// <summary>Makes a managed type known to IL2CPP, so that AddComponent can build it.</summary>
        public static void RegisterTypeInIl2Cpp<T>() where T : class { lock (Registered) Registered.Add(typeof(T)); }

        public static bool IsTypeRegisteredInIl2Cpp(Type type) { lock (Registered) return Registered.Contains(type); }
    }
}

namespace Il2CppSystem
{
    public class Type
    {
        public Type(System.Type managed) { ManagedType = managed; }
        public System.Type ManagedType { get; }
    }
}

namespace Il2CppSystem.Collections.Generic
{
    public class List<T> : System.Collections.Generic.List<T> { }
}
