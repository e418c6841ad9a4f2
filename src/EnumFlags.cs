/*
 * Empty attribute deriving from PropertyAttribute; it carries no data or behavior.
 */
using UnityEngine;

public class EnumFlags : PropertyAttribute {
	
}
