/// <summary>
/// Two values, Human and NPC, and Human is the default (0).
/// </summary>
public enum HumanOrNPC { Human, NPC }
