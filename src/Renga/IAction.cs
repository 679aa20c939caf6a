/*
 * COM interface for a Renga UI action, matched to the Renga type library by its GUID. It exposes a
 * read-write display name marshalled as a BSTR, a read-write enabled flag and an icon that takes
 * an IImage, each tagged with its dispatch id.
 */
using System;

namespace Renga
{
  [System.Runtime.InteropServices.ComImport]
  [System.Runtime.InteropServices.TypeIdentifierAttribute()]
  [System.Runtime.InteropServices.Guid("5FB2D8A8-EE98-41BF-94A9-97D9BDBF246F")]
  public interface IAction
  {
    [System.Runtime.InteropServices.DispId(2)]
    string DisplayName
    {
      [System.Runtime.InteropServices.DispId(2)]
      [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
      get;
      [System.Runtime.InteropServices.DispId(2)]
      [param: System.Runtime.InteropServices.In]
      [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
      set;
    }

    [System.Runtime.InteropServices.DispId(4)]
    bool Enabled
    {
      [System.Runtime.InteropServices.DispId(4)]
      get;
      [System.Runtime.InteropServices.DispId(4)]
      [param: System.Runtime.InteropServices.In]
      set;
    }

    /// <summary>
    /// The icon has a setter only, so it can be assigned but not read back.
    /// </summary>
    [System.Runtime.InteropServices.DispId(7)]
    IImage Icon
    {
      [System.Runtime.InteropServices.DispId(7)]
      [param: System.Runtime.InteropServices.In]
      [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
      set;
    }

  }
}
