/// <summary>What the on-screen buttons (ButtonController) ask of the player's fighter.</summary>
public interface IPlayerController
{
    void setRunLeft();
    void setRunRight();
    void setParameterRunning();
    void setResetRunning();
    void SetTouchPressed_A();
    void SetTouchRelease_A();
    void setAttack_A();
    void setJump();
    /// <summary>
    /// The only member that returns a value; the others are commands.
    /// </summary>
    bool CheckSkillInUse(SkillType _buttonTypeSkill);
    /// <summary>
    /// Takes the same SkillType as CheckSkillInUse, so a caller can check a skill and then reset
    /// it.
    /// </summary>
    void SetResetSkill(SkillType _buttonTypeSkill);
    void setAttack_Q();
    void setAttack_W();
    void setAttack_E();
    void setAttack_R();
    void setAttack_F();
}
