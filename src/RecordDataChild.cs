/*
 * Wraps one lightmap entry in a class that Unity can serialize.
 */
using System;
using UnityEngine;
using System.Xml.Serialization;

[System.Serializable]
public class RecordDataChild
{
	public MyLightmapData lightmap;
}
