/*
 * Base for network packets: a subclass calls initWriter, writes values into an in-memory buffer,
 * and send passes the packet to NetworkManager.
 */
using UnityEngine;
using System.IO;

public abstract class BasePackage
{
	
	protected BinaryWriter writer;
	public abstract int getId();
	protected MemoryStream buffer = new MemoryStream();

	protected BasePackage ()
	{
	}

	public void initWriter() {
		// Must run before any write call, because writer stays null until then.
		writer = new BinaryWriter(buffer);
	}
	public byte[] getBytes() {
		return buffer.ToArray();
	}
	
	public void send() {
		NetworkManager.send(this);
	}
	
	public void writeInt(int val) {
		writer.Write(val);
	}
	
	public void writeString(string val) {
	}
	
	public void writeFloat(float val) {
		writer.Write(val);
	}
}
