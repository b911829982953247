/*
 * Exposes to COM a class that forwards the Midas.IAppServer calls and the extra KPn operations to
 * a WCF service, through a channel taken from ServiceWrapper, and turns failures into
 * COMException. Set_Appserver must run first to create the channel, and ProgramLogin then records
 * its login data; together they let InicializaServer rebuild the channel and log in again.
 * AS_ApplyUpdates, AS_GetRecords and EjecutarSQL retry once after a communication or timeout
 * error. AS_DataRequest, AS_GetProviderNames, AS_GetParams and AS_RowRequest retry only after a
 * communication error, and the rest never retry. Dispose closes the channel, or aborts it when it
 * is faulted.
 */
using System;
using System.Runtime.InteropServices;
using System.ServiceModel;
using KactusDiscovery;
using KPnRspenBD.ServiceReference;

namespace KPnRspenBD
{
    [ComVisible(true)]
    [ClassInterfaceAttribute(ClassInterfaceType.AutoDual), GuidAttribute("40E633C6-1ACF-43E0-BCF0-448CA119A787"), ProgIdAttribute("KPnRspenBD.KPnRspen")]
    public class KPnRspen : IKPnRspen, Midas.IAppServer, IDisposable
    {
        /// <summary>
        /// Many of the COMExceptions for communication and timeout failures that are not retried
        /// use this inactivity text, placed after the exception type name, instead of the
        /// exception's own message.
        /// </summary>
        String Message = "El tiempo de inactividad ha sido superado, por favor ingrese nuevamente";

        #region [Constructor de la Clase]
        /// <summary>
        /// COM activation through the ProgId needs this public parameterless constructor. It leaves
        /// com null, so until Set_Appserver runs, every forwarded call fails with a
        /// NullReferenceException wrapped in a COMException.
        /// </summary>
        public KPnRspen()
        {
        }

        /// <summary>
        /// Rebuilds the channel from the stored server and service and replays the last
        /// ProgramLogin input, so the catch blocks that call it can retry once. Only a login result
        /// of 1 raises here. ProgramLogin turns its own communication and timeout errors into a 0
        /// result, so a failed reconnect is not reported here and the caller's retry goes ahead.
        /// </summary>
        private void InicializaServer()
        {
            // Set_Appserver aborts the old channel first. This matters because a channel that
            // raised a communication error may be faulted and cannot be reused.
            Set_Appserver(g_servidor, g_servicio);
            if (ProgramLogin(g_data_in, out g_data_out, out g_Txterror) == 1) 
            {
                // This is thrown from inside the caller's catch block, so it reaches the COM
                // client as it is, without passing through that method's later catch clauses.
                throw new COMException(g_Txterror);
            }
        }

        /// <summary>
        /// Null until Set_Appserver runs. Set_Appserver and Dispose cast it to IClientChannel to
        /// abort or close it.
        /// </summary>
        private IBridgeWcfService com;
        /// <summary>
        /// Holds the last ProgramLogin input for InicializaServer to replay. It is stored before
        /// the call, so even a login that failed is kept.
        /// </summary>
        private object g_data_in;
        /// <summary>
        /// These receive the outputs of the replayed login. Only the error text is read, to build
        /// the COMException when the replay returns 1.
        /// </summary>
        private object g_data_out;
        private string g_Txterror;
        private string g_servidor;
        private string g_servicio;
        /// <summary>
        /// Stores both values so InicializaServer can rebuild the channel later, then aborts the
        /// current channel and replaces it.
        /// </summary>
        public void Set_Appserver(string servidor, string servicio)
        {
            g_servidor = servidor;
            g_servicio = servicio;
            // Abort is used rather than Close because Close on a faulted channel throws, while
            // Abort tears the channel down in any state.
            if (com != null)
                ((IClientChannel)com).Abort();
            com = new ServiceWrapper<IBridgeWcfService>(servidor, servicio).Channel;
        }

        private void OnChannelFaulted(object sender, EventArgs e)
        {
        }

#endregion

        #region [Metodos del Midas.IAppSevers]
        
         /// <summary>
         /// Maps a null result to DBNull.Value so the COM caller receives a Null variant.
         /// FaultException is caught first because it derives from CommunicationException. The
         /// communication and timeout handlers reconnect and call once more. An error in that
         /// second call leaves the catch block unconverted, because sibling catch clauses do not
         /// handle exceptions thrown inside another catch.
         /// </summary>
         public object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData)
        {
            try
            {
                object o = com.AS_ApplyUpdates(ProviderName,Delta,MaxErrors,out ErrorCount,ref OwnerData);
                if (o == null)
                    return DBNull.Value;
                else
                    return o;
            }
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch(CommunicationException)
            {
                InicializaServer();
                object o = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
                if (o == null)
                    return DBNull.Value;
                else
                    return o;
            }
            catch (TimeoutException)
            {
                InicializaServer();
                object o = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
                if (o == null)
                    return DBNull.Value;
                else
                    return o;
            }
            catch (Exception e)
            {
                throw new COMException(e.GetType().FullName + e.Message);
            }
        }
        
        /// <summary>
        /// Normalises the arguments to what the contract accepts. A null CommandText becomes "" and
        /// a DBNull Params becomes "". A non-array value is wrapped in a one-element array, so
        /// Params = 5 becomes {5} and DBNull becomes {""}. An object[] is passed as it is.
        /// </summary>
        public object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object Params, ref object OwnerData)
        {
            if (CommandText == null)
                CommandText = "";

            if (Params is DBNull)
                Params = "";

            object[] StParams;
            if (Params is object[])
                StParams = (object[])Params;
            else
            {
                StParams = new object[1];
                StParams[0] = Params;
            }

            try
            {
                object o = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref StParams, ref OwnerData);
                // On success the caller's Params comes back as an empty string. Whatever the
                // service returns in StParams is not copied to it.
                Params = "";
                return o;
            }
            catch(FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException)
            {
                InicializaServer();
                object o = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref StParams, ref OwnerData);
                Params = "";
                return o;
            }
            catch (TimeoutException)
            {
                InicializaServer();
                object o = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref StParams, ref OwnerData);
                Params = "";
                return o;
            }
            catch (Exception e)
            {
                throw new COMException(e.GetType().FullName + e.Message);
            }
        }
        
        //Midas Old
        public object AS_DataRequest(string ProviderName, object Data)
        {
            // The cast sits outside the try, so a Data value that is neither DBNull nor an
            // object[] raises InvalidCastException unconverted. DBNull becomes {""}.
            object[] StParams;
            if (!(Data is DBNull))
                StParams = (object[])Data;
            else
            {
                StParams = new object[1];
                StParams[0] = "";
            }

            try
            {
                return com.AS_DataRequest(ProviderName, StParams);
            }
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException)
            {
                InicializaServer();
                return com.AS_DataRequest(ProviderName, StParams);
            }
            catch (TimeoutException ex)
            {
                // Unlike a communication error, a timeout is not retried here. The client gets the
                // type name followed by the inactivity text.
                throw new COMException(ex.GetType().FullName + Message);
            }
            catch (Exception e)
            {
                throw new COMException(e.GetType().FullName + e.Message);
            }
        }

        //Midas Old
        public object AS_GetProviderNames()
        {
            // Follows the AS_DataRequest pattern: one retry after a communication error and none
            // after a timeout.
            try
            {
                return com.AS_GetProviderNames();
            }
            catch (FaultException ex)
            {

                throw new COMException(ex.Message);
            }
            catch (CommunicationException)
            {
                InicializaServer();
                return com.AS_GetProviderNames();
            }
            catch (TimeoutException ex)
            {

                throw new COMException(ex.GetType().FullName + Message);
            }
            catch (Exception e)
            {

                throw new COMException(e.GetType().FullName + e.Message);
            }
        }
        
        //Midas Old
        public object AS_GetParams(string ProviderName, ref object OwnerData)
        {
            // Both the first call and the retry pass OwnerData through by reference. Only
            // communication errors are retried.
            try
            {
                return com.AS_GetParams(ProviderName, ref OwnerData);
            }
            catch (FaultException ex)
            {

                throw new COMException(ex.Message);
            }
            catch (CommunicationException)
            {
                InicializaServer();
                return com.AS_GetParams(ProviderName, ref OwnerData);
            }
            catch (TimeoutException ex)
            {

                throw new COMException(ex.GetType().FullName + Message);
            }
            catch (Exception e)
            {
                throw new COMException(e.GetType().FullName + e.Message);
            }
        }
        
        public object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData)
        {
            try
            {
                return com.AS_RowRequest(ProviderName, Row, RequestType, ref OwnerData);
            }
            catch (FaultException ex)
            {

                throw new COMException(ex.Message);
            }
            catch (CommunicationException)
            {
                InicializaServer();
                return com.AS_RowRequest(ProviderName, Row, RequestType, ref OwnerData);
            }
            catch (TimeoutException ex)
            {

                throw new COMException(ex.GetType().FullName + Message);
            }
            catch (Exception e)
            {
                throw new COMException(e.GetType().FullName + e.Message);
            }
        }
        
        /// <summary>
        /// Unlike the other Midas methods, nothing is retried here. A communication error reports
        /// its own message, while a timeout reports the type name with the inactivity text.
        /// </summary>
        public void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData)
        {
            try
            {
                com.AS_Execute(ProviderName, CommandText, ref Params, ref OwnerData);
            }
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (TimeoutException ex)
            {

                throw new COMException(ex.GetType().FullName + Message);
            }
            catch (Exception e)
            {

                throw new COMException(e.GetType().FullName + e.Message);
            }
        }

        #endregion

        #region [Metodos Adicionales KPn]

        /// <summary>
        /// Stores the input for InicializaServer, then casts it to object[]. A non-array raises
        /// InvalidCastException, which the last catch turns into a COMException carrying only the
        /// message. Communication and timeout errors are not thrown. Instead the method returns 0,
        /// a value InicializaServer does not treat as failure, and puts the exception message in
        /// p_txtError.
        /// </summary>
        public int ProgramLogin(object p_data_in, out object p_data_out, out string p_txtError)
        {
            try
            {
                g_data_in = p_data_in;
                object[] arr = (object[])p_data_in;
                object[] parray;
                int response = com.ProgramLogin(arr, out parray, out p_txtError);
                p_data_out = parray;
                return response;
            }
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException ex)
            {
                // Both out parameters must be assigned before returning, so p_data_out gets the
                // boxed integer 0.
                p_data_out = 0;
                p_txtError = ex.Message;
                return 0;
            }
            catch (TimeoutException ex)
            {
                p_data_out = 0;
                p_txtError = ex.Message;
                return 0;
            }
            catch (Exception e)
            {
                throw new COMException(e.Message);
            }
        }

        /// <summary>
        /// A DBNull input becomes {""}. Any other value is cast outside the try, so a non-array
        /// raises InvalidCastException unconverted. Neither communication nor timeout errors are
        /// retried; both report the type name plus the inactivity text.
        /// </summary>
        public int Generic(object pDataIN, out object pDataOUT)
        {
            object[] pData_Tmp;

            if (pDataIN is DBNull)
            {
                pData_Tmp = new object[1];
                pData_Tmp[0] = "";
            }
            else
            {
                pData_Tmp = (object[])pDataIN;
            }

            try
            {
                object[] my_Object;
                int iRetorno = com.Generic(pData_Tmp, out my_Object);
                pDataOUT = my_Object;
                return iRetorno;
            }
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException ex)
            {
                throw new COMException(ex.GetType().FullName + Message);
            }
            catch (TimeoutException ex)
            {
                throw new COMException(ex.GetType().FullName + Message);
            }
            catch (Exception e)
            {
                throw new COMException(e.GetType().FullName + e.Message);
            }
        }

        /// <summary>
        /// Returns the service's DateTime unchanged and never retries. From here on, messages
        /// separate the type name from the text with two spaces.
        /// </summary>
        public DateTime BuscarFechaServidor()
        {
            try
            {
                return com.BuscarFechaServidor();
            }
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException ex)
            {
                throw new COMException(ex.GetType().FullName + "  " + Message);
            }
            catch (TimeoutException ex)
            {
                throw new COMException(ex.GetType().FullName + "  " + Message);
            }
            catch (Exception e)
            {
                throw new COMException(e.GetType().FullName + "  " + e.Message);
            }
        }

        /// <summary>
        /// Passes the code straight through, with no retry.
        /// </summary>
        public void ActualizarSalidas(string pStCodProg)
        {
            try
            {
                com.ActualizarSalidas(pStCodProg);
            }
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException ex)
            {
                throw new COMException(ex.GetType().FullName + "  " + Message);
            }
            catch (TimeoutException ex)
            {
                throw new COMException(ex.GetType().FullName + "  " + Message);
            }
            catch (Exception e)
            {
                throw new COMException(e.GetType().FullName + "  " + e.Message);
            }
        }

        /// <summary>
        /// Here the cast sits inside the try, so a non-array argument comes back as a COMException
        /// naming InvalidCastException rather than as a raw cast error.
        /// </summary>
        public void BuscarPathProgramaArreglo(object pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object pDataOUT)
        {
            try
            {
                object[] pData_Tmp = (object[])pArrPrograma;
                object[] my_Object;
                com.BuscarPathProgramaArreglo(pData_Tmp, pStParams, pStTipUsua, pStCodUsua, out my_Object);
                pDataOUT = my_Object;
            }
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException ex)
            {
                throw new COMException(ex.GetType().FullName + "  " + Message);
            }
            catch (TimeoutException ex)
            {
                throw new COMException(ex.GetType().FullName + "  " + Message);
            }
            catch (Exception e)
            {
                throw new COMException(e.GetType().FullName + "  " + e.Message);
            }
        }

        /// <summary>
        /// Casts inside the try and returns the service's integer unchanged; there is no retry.
        /// </summary>
        public int GenerarRMT(object pDataIN)
        {
            try
            {
                object[] pData_Tmp = (object[])pDataIN;
                return com.GenerarRMT(pData_Tmp);
            }
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException ex)
            {
                throw new COMException(ex.GetType().FullName + "  " + Message);
            }
            catch (TimeoutException ex)
            {
                throw new COMException(ex.GetType().FullName + "  " + Message);
            }
            catch (Exception e)
            {
                throw new COMException(e.GetType().FullName + "  " + e.Message);
            }
        }

        /// <summary>
        /// Works like GenerarRMT but returns nothing.
        /// </summary>
        public void AsignaEmpresa(object pDataIN)
        {
            try
            {
                object[] pData_Tmp = (object[])pDataIN;
                com.AsignaEmpresa(pData_Tmp);
            }
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException ex)
            {
                throw new COMException(ex.GetType().FullName + "  " + Message);
            }
            catch (TimeoutException ex)
            {
                throw new COMException(ex.GetType().FullName + "  " + Message);
            }
            catch (Exception e)
            {
                throw new COMException(e.GetType().FullName + "  " + e.Message);
            }
        }

        /// <summary>
        /// Like AS_ApplyUpdates, this retries once after a communication or timeout error. The
        /// retry repeats the cast and the locals because variables declared in the try block are
        /// out of scope in the catch blocks. An exception from the retried call propagates without
        /// conversion.
        /// </summary>
        public int EjecutarSQL(object pDataIN, out object pDataOUT, out string pStError)
        {
            try
            {
                object[] pData_Tmp = (object[])pDataIN;
                object[] my_Object;
                int iRetorno = com.EjecutarSQL(pData_Tmp, out my_Object, out pStError);
                pDataOUT = my_Object;
                return iRetorno;
            }
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException)
            {
                InicializaServer();
                object[] pData_Tmp = (object[])pDataIN;
                object[] my_Object;
                int iRetorno = com.EjecutarSQL(pData_Tmp, out my_Object, out pStError);
                pDataOUT = my_Object;
                return iRetorno;
            }
            catch (TimeoutException)
            {
                InicializaServer();
                object[] pData_Tmp = (object[])pDataIN;
                object[] my_Object;
                int iRetorno = com.EjecutarSQL(pData_Tmp, out my_Object, out pStError);
                pDataOUT = my_Object;
                return iRetorno;
            }
            catch (Exception e)
            {
                throw new COMException(e.GetType().FullName + "  " + e.Message);
            }
        }

        #endregion

        #region [Implementacion de la interfaz IDisposable]
        /// <summary>
        /// Close on a faulted channel throws, so a faulted channel is aborted instead.
        /// </summary>
        public void Dispose()
        {
            if (com != null)
            {
                IClientChannel channel = (IClientChannel)com;
                if (channel.State == CommunicationState.Faulted)
                {
                    channel.Abort();
                }
                else
                    channel.Close();
            }
        }
        #endregion

    }
}
