/*
 * Every call to OrigenDeDatos builds a new DatosXML reader exposed as IModeloReader.
 * CadenaConexion is a mutable static SQL Server connection string.
 */
using CoreLibrary.Datos.Almacen;

namespace CoreLibrary.Datos
{
    public static class Config
    {
        public static IModeloReader OrigenDeDatos()
        {
            IModeloReader datos = new DatosXML(string.Empty);
            return datos;
        }

        public static string CadenaConexion = "Data Source=.\\sqlexpress; initial catalog= CoreDataCDO; integrated security=true";
    }
}
