/*
 * Lists three billboard render modes, numbered 0 to 2 in declared order.
 */
using UnityEngine;

public enum RenderBillBoardType
{
	Normal = 0,

	Horizontal,

	Vertical,
}
