using UnityEngine;
using System.Collections;
using System;
using System.Net;
using System.Net.Sockets;
using System.Collections.Generic;
/// <summary>
/// Gets UTC time from the NTP servers in servers, trying each in order, and then adds elapsed real
/// time on every read.
/// </summary>
public class InternetTimeUtility : MonoBehaviour
{
    #region Parámetros modificables
    /// <summary>
    /// After a full pass in which no server answered, wait this long before starting the next pass.
    /// </summary>
    const float TIME_FOR_TRY_AGAIN = 5f;
    /// <summary>
    /// Pause after every server attempt, including the one that succeeds.
    /// </summary>
    const float TIME_BETWEEN_SERVER = 0.5f;
    /// <summary>
    /// Real-time limit checked by the polling loop in GetNetworkTime while waiting for the
    /// asynchronous reply.
    /// </summary>
    const float TIME_OUT_IN_SECONDS = 4.5f;
    #endregion

    #region Listas de servidores

    public string[] servers;
    #endregion

    #region Auxiliares
    /// <summary>
    /// Stays null until a server answers; HasTimeFromInternet reports exactly this.
    /// </summary>
    DateTime? timeFromInternet = null;
    /// <summary>
    /// Set by GetNetworkTime and cleared by ReceiveCallback, which runs outside the main thread.
    /// </summary>
    bool receiving = false;
    float currentTimeStartTimeOut;
    /// <summary>
    /// realtimeSinceStartup at the moment timeFromInternet was stored; -1 while no time is held.
    /// </summary>
    float timeWhenTimeUpdated = -1f;

    /// <summary>
    /// Last decoded server time, written by GetNetworkTime and set to null by Init and when an
    /// attempt throws.
    /// </summary>
    DateTime? dateStatic = null;
    #endregion

    #region Eventos
    public static event InternetTimeIsReady OnInternetTimeIsReady;
    #endregion

    #region Funciones del ciclo de vida del objeto
    /// <summary>
    /// Runs when the remote configuration loads; it stops an update still running, reloads the
    /// server list and clears the held time, so HasTimeFromInternet is false until a server
    /// answers again.
    /// </summary>
    public void Init()
    {
        StopAllCoroutines();
        servers = MySingleton<Manager>.Instance.timeManager.GetTimeServers();
        timeFromInternet = null;
        dateStatic = null;
        StartCoroutine(UpdateTimeFromInternet());
    }

    void OnEnable()
    {
        // Paired with the unsubscribe in OnDisable, so a disabled object does not restart polling.
        RemoteConfiguration.OnRemoteConfigurationLoad += Init;
    }

    void OnDisable()
    {
        RemoteConfiguration.OnRemoteConfigurationLoad -= Init;
        timeFromInternet = null;
        timeWhenTimeUpdated = -1f;
        StopCoroutine(UpdateTimeFromInternet());
    }
    #endregion
    /// <summary>
    /// Indica si se ha recibido la hora de internet.
    /// </summary>
    /// <returns> La obtencion de la hora de internet es asincrona,
    /// Antes de llamar a GetTimeFromInternet, preguntar con este método
    /// si se ha conseguido.</returns>
    public bool HasTimeFromInternet()
    {
        return timeFromInternet != null;
    }

    /// <summary>
    /// Hora de internet
    /// </summary>
    /// <returns>Devuelve la Hora de internet</returns>
    public DateTime GetTimeFromInternet()
    {
        // Returned, after the error log, when no internet time is held yet.
        DateTime result = DateTime.MinValue;
        if (timeFromInternet != null)
        {
            // Se suman los segundos que han pasado desde que se ha actualizado la hora.
            result = timeFromInternet.Value.AddSeconds(Time.realtimeSinceStartup - timeWhenTimeUpdated);
        }
        else
        {
            Debug.LogError("Se esta intentando usar la hora de internet cuando no se ha podido obtener. Usar HasTimeFromInternet antes de llamar a este metodo");
        }
        return result;
    }

    //------------------------------------------------------------------------------ METHODS ------------------------------------------------------------------------------
    /// <summary>
    /// Hora de internet más la diferencia horaria local.
    /// </summary>
    /// <returns>The network time.</returns>
    public DateTime GetTimeFromInternetPlusLocalTimenZone()
    {
        DateTime result;
        result = GetTimeFromInternet();
        // Only the Hours part of the local UTC offset is added, so a +05:30 zone adds 5 hours.
        result = result.AddHours(System.DateTimeOffset.Now.Offset.Hours);

        return result;
    }
    /// <summary>
    /// Coutine que continua actualizando la hora del sistema hasta que pueda.
    /// Se llama en el start y se termina cuando se haya obtenido la hora correctamente.
    /// </summary>
    /// <returns>The network time.</returns>
    IEnumerator UpdateTimeFromInternet()
    {
        // Each pass tries every server in order; the loop ends only once a time is stored.
        while (timeFromInternet == null)
        {
            float init_time;
            for (int i = 0; i < servers.Length; i++)
            {
                // Start of this attempt, used only in the log line below.
                init_time = Time.realtimeSinceStartup;

                //Esperamos que consiga
                //Yield instruction to wait for a task to finish.
                yield return StartCoroutine(GetNetworkTime(servers[i]));
                // This wait runs before dateStatic is checked, so every attempt costs at least
                // half a second.
                yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(TIME_BETWEEN_SERVER));

                if (dateStatic != null)
                {
                    timeFromInternet = dateStatic;

                    // Termina de actualizar la hora.
                    StopCoroutine(UpdateTimeFromInternet());

                    // Must be set before GetTimeFromInternet is called below, otherwise the
                    // elapsed time would be measured from -1.
                    timeWhenTimeUpdated = Time.realtimeSinceStartup;

                    print("Son las " + GetTimeFromInternet() + " UTC desde " + servers[i] + " En " + ((Time.realtimeSinceStartup - init_time)));
                    // Si hay algún evento suscrito, se lanza para informar de que se ha conseguido la hora desde internet.
                    if (OnInternetTimeIsReady != null)
                    {
                        OnInternetTimeIsReady.Invoke(GetTimeFromInternet());

                    }
                    StopCoroutine(UpdateTimeFromInternet());
                    yield return null;
                    // Leaves the server loop; the outer while then ends after the
                    // TIME_FOR_TRY_AGAIN wait, because timeFromInternet is now set.
                    break;
                }
            }

            //Esperamos que consiga
            //Yield instruction to wait for a task to finish.
            yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(TIME_FOR_TRY_AGAIN));
        }
    }

    /// <summary>
    /// Coutine que devuelve la hora desde la página indicada
    /// </summary>
    /// <returns>The network time.</returns>
    /// <param name="server">Server.</param>
    IEnumerator GetNetworkTime(string server)
    {
        // fail means setup threw and there is nothing to wait for; exitTimeOut means the polling
        // loop gave up.
        bool fail = false;
        bool exitTimeOut = false;
        Socket socket = null;
        // The same 48-byte buffer holds the request and receives the reply.
        byte[] ntpData = new byte[48];  // RFC 2030 
        ntpData[0] = 0x1B; // Represents 27 in deciaml
        try
        {
            // Synchronous DNS lookup on the calling frame; only the first address is used, and an
            // empty list throws into the catch.
            IPAddress[] addresses = System.Net.Dns.GetHostEntry(server).AddressList;

            IPEndPoint ipEndPoint = new IPEndPoint(addresses[0], 123);
            // Create New socket
            socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            socket.Connect(ipEndPoint);

            socket.SendTimeout = 3500;
            socket.Send(ntpData);
            socket.ReceiveTimeout = 3500;
            receiving = true;
            exitTimeOut = false;
            currentTimeStartTimeOut = Time.realtimeSinceStartup;
            // The reply is written into ntpData; the callback only clears receiving.
            socket.BeginReceive(ntpData, 0, ntpData.Length, 0, new AsyncCallback(ReceiveCallback), ntpData);
        }
        catch (Exception e)
        {
            // Any failure in DNS, socket setup or send lands here and clears dateStatic.
            if (socket != null) socket.Close();
            print(server + " " + "ERROR En primer catch" + e);
            dateStatic = null;
            fail = true;
        }
        if (!fail)
        {
            // Polls once per frame until the callback fires or the time limit passes.
            while (receiving)
            {
                if (Time.realtimeSinceStartup - currentTimeStartTimeOut > TIME_OUT_IN_SECONDS)
                {
                    exitTimeOut = true;
                    print("ERROR time out expired");
                    // Closing the socket abandons the pending receive; nothing is decoded after a
                    // timeout.
                    socket.Close();
                    break;
                }
                yield return null;
            }
            receiving = false;
            if (!exitTimeOut)
            {
                try
                {
                    socket.Close();
                    //Offset to get to the "Transmit Timestamp" field (time at which the reply 
                    //Composile the four bytes into an unsigned int
                    ulong intPart = (ulong)ntpData[40] << 24 | (ulong)ntpData[41] << 16 | (ulong)ntpData[42] << 8 | (ulong)ntpData[43];
                    // Bytes 40–47 hold big-endian whole seconds and a 32-bit fraction of a second
                    // since 1900-01-01.
                    ulong fractPart = (ulong)ntpData[44] << 24 | (ulong)ntpData[45] << 16 | (ulong)ntpData[46] << 8 | (ulong)ntpData[47];

                    // The fraction is scaled by 1000 / 2^32 after multiplying, to keep precision;
                    // for example, intPart 10 with fractPart 0x80000000 gives 10500 ms.
                    ulong milliseconds = (intPart * 1000 + (fractPart * 1000) / 0x100000000);
                    DateTime date = new DateTime(1900, 1, 1);
                    DateTime networkDateTime = date.AddMilliseconds((long)milliseconds);

                    // A zero timestamp decodes to the epoch itself and is not stored.
                    if (networkDateTime != new DateTime(1900, 1, 1))
                    {
                        dateStatic = networkDateTime;
                    }
                }
                catch (Exception e)
                {
                    if (socket != null) socket.Close();
                    print(server + " " + "ERROR en el segundo catch" + e);
                    dateStatic = null;
                    fail = true;
                }
            }
            yield return null;
        }
    }

    /// <summary>
    /// Se llama cuando el servidor ntp ha contestado. Este metodo trabaja junto con GetNetworkTime() para
    /// transformar el resultado en una DateTime.
    /// </summary>
    /// <param name="ar"></param>
    private void ReceiveCallback(IAsyncResult ar)
    {
        // Only flips the flag that GetNetworkTime polls.
        receiving = false;
    }
}
