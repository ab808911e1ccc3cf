/*
 * Change-tracking states for model records; Unchanged is 0 and is therefore the default.
 */
namespace CoreLibrary.Datos.Modelo
{
    public enum State
    {
        Unchanged,
        New,
        Modify,
        Delete
    }
}
