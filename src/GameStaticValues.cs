/*
 * Holds integer state codes for three interactive sheets, each sequence built by adding one to the
 * previous value, so inserting a state shifts every later one.
 */
using UnityEngine;

public class GameStaticValues:MonoBehaviour
{
	/* Dressup de don cocodrilo */
	public static readonly int SHEET5_STATE_INIT = 0;
	public static readonly int SHEET5_STATE_INTERACTIVE = SHEET5_STATE_INIT + 1;
	public static readonly int SHEET5_STATE_RETO_BASIC = SHEET5_STATE_INTERACTIVE + 1;
	public static readonly int SHEET5_STATE_RETO_HARD = SHEET5_STATE_RETO_BASIC + 1;
	public static readonly int SHEET5_STATE_RETO_SUPERADO = SHEET5_STATE_RETO_HARD + 1;

	/* NUMEROS DE PABLO */
	public static readonly int SHEET4_STATE_INIT = 0;
    /// <summary>
    /// SHEET4 runs 0 to 6: INIT 0, INTERACTIVE 1, RETO_BASIC 2, RETO_HARD 3, RETO_VOWEL 4,
    /// RETO_SUPERADO 5, RETO_FAIL 6.
    /// </summary>
    public static readonly int SHEET4_STATE_INTERACTIVE = SHEET4_STATE_INIT + 1;
    public static readonly int SHEET4_STATE_RETO_BASIC = SHEET4_STATE_INTERACTIVE + 1;
    public static readonly int SHEET4_STATE_RETO_HARD = SHEET4_STATE_RETO_BASIC + 1;
	public static readonly int SHEET4_STATE_RETO_VOWEL = SHEET4_STATE_RETO_HARD + 1;
    public static readonly int SHEET4_STATE_RETO_SUPERADO = SHEET4_STATE_RETO_VOWEL + 1;

	public static readonly int SHEET4_STATE_RETO_FAIL = SHEET4_STATE_RETO_SUPERADO + 1;

	/* MATCHEMOS */
	public static readonly int SHEET6_STATE_INIT            = 0;
	/// <summary>
	/// SHEET6 runs 0 to 5 with RETO_FAIL 5; like the other groups it starts at 0, so equal numbers
	/// from different sheets are unrelated states.
	/// </summary>
	public static readonly int SHEET6_STATE_INTERACTIVE        = SHEET6_STATE_INIT + 1;
	public static readonly int SHEET6_STATE_RETO_BASIC        = SHEET6_STATE_INTERACTIVE + 1;
	public static readonly int SHEET6_STATE_RETO_HARD        = SHEET6_STATE_RETO_BASIC + 1;
	public static readonly int SHEET6_STATE_RETO_SUPERADO    = SHEET6_STATE_RETO_HARD + 1;
	public static readonly int SHEET6_STATE_RETO_FAIL        = SHEET6_STATE_RETO_SUPERADO + 1;

}
