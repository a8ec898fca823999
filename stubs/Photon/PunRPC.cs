// Stand-in for Photon networking: the PunRPC attribute that marks remotely callable methods.
using System;

[AttributeUsage(AttributeTargets.Method)]
public class PunRPC : Attribute
{
}
