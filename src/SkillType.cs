/// <summary>
/// The buttons' skills (RUN, SKILL_A to SKILL_F) and the steps that each animation starts with
/// (MMPlayer.MM_SetStartSkill).
/// </summary>
public enum SkillType
{
    RUN,
    SKILL_A, SKILL_Q, SKILL_W, SKILL_E, SKILL_R, SKILL_F,
    SKILL_A_1, SKILL_A_2, SKILL_A_3, SKILL_A_4, SKILL_A_5, SKILL_A_6, SKILL_A_7, SKILL_A_8,
    SKILL_Q_1, SKILL_Q_2, SKILL_Q_3, SKILL_Q_4,
    SKILL_W_1, SKILL_W_2, SKILL_W_3, SKILL_W_4,
    SKILL_E_1, SKILL_E_2, SKILL_E_3, SKILL_E_4,
    SKILL_R_1,
    SKILL_F_1,
    SKILL_JUMP_A1, SKILL_JUMP_A2, SKILL_JUMP_A3, SKILL_JUMP_A4, SKILL_JUMP_A5
}

/// <summary>Sounds a fighter plays; each indexes MMSoundPlayer's clips.</summary>
public enum SoundSkillType
{
    fallDown
}
