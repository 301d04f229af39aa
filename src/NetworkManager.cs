using UnityEngine;
using System;
using System.IO;
using System.Net.Sockets;

/// <summary>
/// Sends packages to the game server named by the setting GAME_SERVER ("host:port", default
/// 127.0.0.1:5081): the id, the length and the bytes, little endian, one connection a package.
/// </summary>
public class NetworkManager
{
	public static void send(BasePackage package) {
		var address = Environment.GetEnvironmentVariable("GAME_SERVER");
		if (string.IsNullOrEmpty(address))
			address = "127.0.0.1:5081";
		int colon = address.LastIndexOf(':');
		try {
			using (var client = new TcpClient(address.Substring(0, colon), int.Parse(address.Substring(colon + 1))))
			using (var writer = new BinaryWriter(client.GetStream())) {
				var bytes = package.getBytes();
				writer.Write(package.getId());
				writer.Write(bytes.Length);
				writer.Write(bytes);
			}
		} catch (Exception e) {
			Debug.LogError("Could not send package " + package.getId() + " to " + address + ": " + e.Message);
		}
	}
}
