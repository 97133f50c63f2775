/// <summary>Cursor kinds; the number indexes mCursor.cursors (None = no cursor).</summary>
public enum typeAction {
	None = -1,
	Main,
	Hand,
	Attack,
	AttackShoot,
	ApplySkillPlayer,
	Move,
	MoveToTarget,
	NoAttack,
	NoMoved
}
