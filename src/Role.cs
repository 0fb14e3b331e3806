/*
 * Plain data pairing a RoleType with a numeric role index.
 */
using UnityEngine;
using UTools;

public class Role{
	public RoleType roleType;
	public int roleI;//编号
}
