/*
 * Declares the COM-visible contract, under a fixed GUID, for the extra operations KPnRspen
 * exposes; array data is typed as object so COM callers can pass variant arrays.
 */
using System;
using System.Runtime.InteropServices;

namespace KPnRspenBD
{
    [ComVisible(true)]
    [GuidAttribute("B7D084B9-9B08-4A1E-A7B5-0F4AF1B129D8")]
    public interface IKPnRspen
    {
        /// <summary>
        /// In the implementation this must run first, since it creates the channel every other call
        /// uses.
        /// </summary>
        void Set_Appserver(string servidor, string servicio);
        int ProgramLogin(object p_data_in, out object p_data_out, out string p_txtError);
        int Generic(object pDataIN, out object pDataOUT);
        DateTime BuscarFechaServidor();
        void ActualizarSalidas(string pStCodProg);
        void BuscarPathProgramaArreglo(object pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object pDataOUT);
        int GenerarRMT(object pDataIN);
        void AsignaEmpresa(object pDataIN);
        int EjecutarSQL(object pDataIN, out object pDataOUT, out string pStError);
    }
}
