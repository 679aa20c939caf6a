/*
 * COM interface for the Renga application object, matched by its GUID. It offers a read-write
 * enabled flag plus read-only access to the UI, the current project and the selection, each
 * returned as a COM interface.
 */
namespace Renga
{
  [System.Runtime.InteropServices.ComImport]
  [System.Runtime.InteropServices.TypeIdentifierAttribute()]
  [System.Runtime.InteropServices.Guid("EE71E77C-64BB-45A1-9311-9945C13A82DC")]
  public interface IApplication
  {
    [System.Runtime.InteropServices.DispId(3)]
    bool Enabled
    {
      [System.Runtime.InteropServices.DispId(3)]
      get;
      [System.Runtime.InteropServices.DispId(3)]
      [param: System.Runtime.InteropServices.In]
      set;
    }

    [System.Runtime.InteropServices.DispId(6)]
    IUI UI
    {
      [System.Runtime.InteropServices.DispId(6)]
      [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
      get;
    }

    /// <summary>
    /// Read-only: the project can be obtained here but not replaced through this interface.
    /// </summary>
    [System.Runtime.InteropServices.DispId(8)]
    IProject Project
    {
      [System.Runtime.InteropServices.DispId(8)]
      [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
      get;
    }

    [System.Runtime.InteropServices.DispId(9)]
    ISelection Selection
    {
      [System.Runtime.InteropServices.DispId(9)]
      [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
      get;
    }

  }
}
