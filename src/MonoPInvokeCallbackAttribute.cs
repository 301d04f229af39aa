using System;

/// WORKAROUND FOR UNITY3D -- pointer based methods
/// <summary>
/// Constructs an object that is an application-defined value.  When using PInvoke
/// callbacks in MonoTouch (sending a managed function pointer to unmanaged code), the
/// MonoPInvokeCallback attribute is necessary.  Read the MonoTouch Native Code and
/// Interoperability documentation or Using native libraries with MonoTouch
/// for more information.
/// </summary>
public sealed class MonoPInvokeCallbackAttribute : Attribute
{
    /// <summary>
    /// The type argument is discarded; the attribute only marks the callback method.
    /// </summary>
    public MonoPInvokeCallbackAttribute(Type type) { }
}
