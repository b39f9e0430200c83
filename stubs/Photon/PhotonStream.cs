// Stand-in for Photon PUN's PhotonStream (client library, not rebuilt): the values a view's observed
// components write, or read back in the same order.
using System.Collections.Generic;

public class PhotonStream {
	readonly bool write;
	readonly List<object> data;
	int readIndex;

	public PhotonStream(bool write, object[] incomingData) {
		this.write = write;
		data = incomingData == null ? new List<object>() : new List<object>(incomingData);
	}

	public bool isWriting {
		get { return write; }
	}

	public bool isReading {
		get { return !write; }
	}

	public void SendNext(object obj) {
		if (write) data.Add(obj);
	}

	public object ReceiveNext() {
		if (write || readIndex >= data.Count) return null;
		return data[readIndex++];
	}

	public object[] ToArray() {
		return data.ToArray();
	}
}
