/*
 * COM interface over a Renga entity collection, matched by its GUID. GetIds returns the ids as an
 * untyped Array, and GetById looks up one entity by such an id.
 */
using System;
namespace Renga
{
  [System.Runtime.InteropServices.ComImport]
  [System.Runtime.InteropServices.TypeIdentifierAttribute()]
  [System.Runtime.InteropServices.Guid("6D193059-9942-488E-8667-E39E4FDB448E")]
  public interface IEntityCollection
  {
    [System.Runtime.InteropServices.DispId(1)]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
    IEntity GetById(
      [System.Runtime.InteropServices.In]
            int Id);

    [System.Runtime.InteropServices.DispId(2)]
    Array GetIds();
  }
}
