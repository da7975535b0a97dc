/*
 * Holds one server endpoint: its IPType, address and port, both strings.
 */
using UnityEngine;

public class Ipaddress  {

	public Ipaddress(IPType type, string ip, string port) {
		mType = type;
		mIP = ip;
		mPort = port;
	}

	public IPType mType;
	public string mIP;
	public string mPort;
}
