/*
 * Persistent debug toolbox kept as a single instance across scene loads. Its button handlers clear
 * PlayerPrefs, switch scenes, and trigger capture and sharing through RTShareManager. Its network
 * tests send HTTP requests with WWW and log the replies from coroutines. NtpTime queries the
 * server over UDP for milliseconds since 1900 and falls back to the local clock on any failure. It
 * also holds a seeded random generator, a max helper, an index-based selection sort, and an
 * optional texture memory report printed at Start.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;

using GoogleMobileAds.Api;
using UnityEngine.UI;

public class RTDebug : MonoBehaviour
{
    #region SINGLETON PATTERN
    public static RTDebug instance = null;
    #endregion

    // The game server's address, used by webTimeTest, jsonTest and NtpTime.
    public static string serverAddress = "203.0.113.10";

    [Tooltip("백그라운드에서도 돌아갈지 여부")]
    public bool runInBackground;
    [Tooltip("텍스쳐 메모리 사용량 화면 로그로 보기")]
    public bool isViewTextureSizeLog;
    [Tooltip("튜토리얼 강제보기")]
    public bool isDebugTutorial;

    int m_w = 123456789;
    int m_z = 987654321;
    int mask = -1;

    /// <summary>
    /// A later copy destroys itself and returns before touching runInBackground or PlayerPrefs, so
    /// the first instance's settings stand.
    /// </summary>
    void Awake()
    {
        if (instance == null)
            instance = this;
        else
        {
            Destroy(this.gameObject);
            return;
        }
        DontDestroyOnLoad(this.gameObject);

        Application.runInBackground = runInBackground;

        // The use key is created as 0 only when it is absent, so an existing value survives
        // restarts.
        if (!PlayerPrefs.HasKey("use"))
        {
            PlayerPrefs.SetInt("use", 0);
        }
    }

    public void btnDataAllReset()
    {
        PlayerPrefs.DeleteAll();
    }

    /// <summary>
    /// Same as btnDataAllReset but logs first. After either call the use key stays absent until
    /// Awake runs on a fresh launch.
    /// </summary>
    public void DataAllReset()
    {
        Debug.Log("<color=red>Delete All Local Data!!</color>");
        PlayerPrefs.DeleteAll();
    }

    #region 별점주기

    public void btnRateRequest()
    {
        Debug.Log("평가창 로드!!");
    }
    #endregion
	
	

    #region scene load comeback


    public void titleScene()
    {
        Debug.Log("debug title scene");
    }
    #endregion

    public void testDebug4()
    {
        jsonTest();
    }


    /// <summary>
    /// Returns the larger value, and x on a tie: (3, 7) gives 7 and (5, 5) gives 5.
    /// </summary>
    static int CompareInt(int x, int y)
    {
        Debug.Log(x + "와" + y + "비교");
        // Compare x and y as integers
        if (x >= y)
        {
            return x;
        }
        else
        {
            return y;
        }
    }
    public void randomTest()
    {
        for (int a = 0; a < 100; a++)
        {
        }
    }


    /// <summary>
    /// Equal seeds give equal sequences, because m_z always restarts from the same constant.
    /// </summary>
    void seed(int i) { m_w = i; m_z = 987654321; }

    /// <summary>
    /// Range is 0.5 .. 1.5
    /// </summary>
    /// <returns>The random.</returns>
    double random()
    {
        // Multiply-with-carry steps: each state's low 16 bits are multiplied and its high 16 bits
        // added as carry. Here + binds tighter than &, and with mask at -1 the & keeps every bit.
        m_z = 36969 * (m_z & 65535) + (m_z >> 16) & mask;
        m_w = 18000 * (m_w & 65535) + (m_w >> 16) & mask;
        // Joins the two states into one 32-bit value, divides it by 2^32 and adds 0.5.
        return ((m_z << 16) + m_w & mask) / 4294967296d + 0.5;
    }




    /// <summary>
    /// Reorders only accessList, leaving originList untouched, so that its indices point to
    /// originList values from largest to smallest. accessList needs at least originList.Count
    /// entries, each a valid originList index. Example: origin [5, 9, 1] with access [0, 1, 2]:
    /// pass 0 finds 9 at position 1 and swaps, giving [1, 0, 2]; pass 1 keeps 5 ahead of 1.
    /// </summary>
    void selectionSort(List<int> originList, List<int> accessList)
    {
        for (int i = 0; i < originList.Count - 1; i++)
        {
            int j;
            int largestIndex = i;
            for (j = i + 1; j < originList.Count; j++)
            {
                if (originList[accessList[j]] > originList[accessList[largestIndex]])
                    largestIndex = j;
            }
            int temp = accessList[largestIndex];
            accessList[largestIndex] = accessList[i];
            accessList[i] = temp;
        }
    }


    void webTimeTest()
    {
        WWW www = new WWW("http://" + serverAddress + "/t.php");
        Debug.Log("[waitforComm] post message requested.");
        StartCoroutine(waitforRequestTime(www));
    }

    /// <summary>
    /// Parses the body as a date and logs ticks / 10^7, the whole seconds since DateTime's zero
    /// point; a body Convert cannot parse throws inside the coroutine.
    /// </summary>
    IEnumerator waitforRequestTime(WWW www)
    {
        yield return www;
        DateTime dt = Convert.ToDateTime(www.text);
        Debug.Log(dt.Ticks / 10000000);
    }


    void jsonTest()
    {
        Debug.Log("jsonTest()");

        var jsonString = "{" + "\"version\":\"" + PlayerPrefs.GetString("version") + "\"" + "}";
        Dictionary<string, string> headers = new Dictionary<string, string>();
        headers.Add("Content-Type", "application/json");
        // ASCII encoding replaces any non-ASCII character of the stored version with '?'.
        byte[] pData = System.Text.Encoding.ASCII.GetBytes(jsonString.ToCharArray());
        // Passing a body makes WWW send a POST with the JSON content type.
        WWW api = new WWW("http://" + serverAddress + "/test.php", pData, headers);
        Debug.Log("[waitforComm] post message requested.");
        StartCoroutine(waitforRequest(api));
    }


    IEnumerator waitforRequest(WWW www)
    {
        yield return www;


        Debug.Log("[waitforComm] response : " + www.text);
    }



    public static double NtpTime()
    {
        try
        {
            // Construct a socket and connect it to the first NTP server on port 123
            var ntpData = new byte[48];
            ntpData[0] = 0x1B; //LeapIndicator = 0 (no warning), VersionNum = 3 (IPv4 only), Mode = 3 (Client Mode)

            // The first resolved address is used; an empty list throws, and the catch handles it.
            var addresses = Dns.GetHostEntry(serverAddress).AddressList;
            var ipEndPoint = new IPEndPoint(addresses[0], 123);
            //AddressFamily.InterNetwork = IPv4 for UDP
            //SocketType.Dgram and ProtocolType.Udp for a UDP connection to work
            using var socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);

            socket.Connect(ipEndPoint);

            //Stops code hang if NTP is blocked
            socket.ReceiveTimeout = 4000;

            // A receive timeout throws SocketException, which the catch turns into local time; the
            // socket is disposed on the way out.
            socket.Send(ntpData);
            // The reply overwrites the request buffer in place, and its 48 bytes are then read as
            // the server's answer.
            socket.Receive(ntpData);
            socket.Close();

            //Offset to get to the "Transmit Timestamp" field (time at which the reply 
            //departed the server for the client, in 64-bit timestamp format."
            const byte serverReplyTime = 40;

            //Get the seconds part (big-endian)
            ulong intPart = (ulong)ntpData[serverReplyTime] << 24 | (ulong)ntpData[serverReplyTime + 1] << 16
                | (ulong)ntpData[serverReplyTime + 2] << 8 | ntpData[serverReplyTime + 3];

            //Get the seconds fraction (big-endian)
            ulong fractPart = (ulong)ntpData[serverReplyTime + 4] << 24 | (ulong)ntpData[serverReplyTime + 5] << 16
                | (ulong)ntpData[serverReplyTime + 6] << 8 | ntpData[serverReplyTime + 7];

            // Seconds become milliseconds, plus the fraction scaled by 1000 / 2^32: intPart 10 and
            // fractPart 0x80000000 give 10000 + 500 = 10500.
            var milliseconds = (intPart * 1000) + ((fractPart * 1000) / 0x100000000L);


            return milliseconds;
        }
        catch (Exception e)
        {
            Debug.Log("Could not get NTP time");
            Debug.Log(e);
            // LocalTime counts milliseconds from the same 1900 UTC origin, so both paths return
            // comparable values.
            return LocalTime();
        }
    }

    public static double LocalTime()
    {
        return DateTime.UtcNow.Subtract(new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds;
    }

    public void btnCustomEventTest()
    {
        
    }



    public void btnInAppTest()
    {
        
    }

    public void btnUserTest()
    {
        
    }


    public void btnSceneChangeBtn()
    {
        

        // Toggles between Main and TestScene, and any other scene leads to Main.
        if (SceneManager.GetActiveScene().name.Equals("Main"))
            SceneManager.LoadScene("TestScene");
        else
            SceneManager.LoadScene("Main");
    }
	
	
	public void btnCaptureToFile(){
		Debug.Log("CaptureToFile");
		// The two capture buttons differ only in the flags passed to RTShareManager.
		RTShareManager.instance.CaptureTargetScreen(false,true);
	}
	public void btnCaptureToRawImage(){
		Debug.Log("CaptureRawImage");
		RTShareManager.instance.CaptureTargetScreen(true,false);
	}
	public void btnShare(){
		RTShareManager.instance.OnShareButton();
	}
	
	public void btnItemCasting(){

	}
	
	void Start(){
		// The report runs once, and only when isViewTextureSizeLog is set in the inspector.
		if(!isViewTextureSizeLog)
			return;
			
		UnityEngine.Object[] objects = Resources.FindObjectsOfTypeAll(typeof(UnityEngine.Texture));
		System.Text.StringBuilder textureReport = new System.Text.StringBuilder(string.Empty);
		long Total = 0;
		// Walking backwards numbers each entry objects.Length - i, so the last object is #1; names
		// starting with d_ are skipped but still use up a number.
		for(int i = objects.Length - 1;i >= 0;i--){		
			if(!objects[i].name.StartsWith("d_")){//Editor 전용 리소스는 리소스 체크 하지 않음.
				Total += UnityEngine.Profiling.Profiler.GetRuntimeMemorySizeLong(objects[i]);
				textureReport.Append(typeof(UnityEngine.Texture).ToString());
				textureReport.Append(" Size#");
				textureReport.Append(objects.Length - i);
				textureReport.Append(" : ");
				textureReport.Append(objects[i].name);
				textureReport.Append(" / Instance ID: ");
				textureReport.Append(objects[i].GetInstanceID());
				textureReport.Append(" / Mem : ");
				textureReport.Append(
					UnityEngine.Profiling.Profiler.GetRuntimeMemorySizeLong(objects[i]).ToString()
				);
				textureReport.Append("B / Total : ");
				// Total is a running sum in bytes, shown as whole kilobytes: 3000 bytes prints
				// 2KB.
				textureReport.Append(Total / 1024);
				textureReport.Append("KB ");
				
				textureReport.Append("\n" );
			}
		}
		Debug.Log("Texture2D Inspect: "+ textureReport.ToString());
	}
}
