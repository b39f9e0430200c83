// Stand-in for Photon PUN's PunRPC attribute (client library, not rebuilt): marks the methods that RPCs may call by name.
using System;

[AttributeUsage(AttributeTargets.Method)]
public class PunRPC : Attribute {
}
