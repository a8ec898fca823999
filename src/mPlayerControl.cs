/*
 * Gives one player's body its agent, animator, stick and uniform. Awake gathers the components and
 * builds the event and hand-switch helpers. Movement begins only once SetPlayer creates the
 * MovementStateManager: until then, Update and LateUpdate do nothing. The uniform colours are
 * stored apart from the materials, so a colour set first is applied when its material arrives, and
 * a material set first is tinted when its colour arrives.
 */
using UnityEngine;
using UnityEngine.AI;

//A player's body: agent, animator, stick and uniform; in a match it is driven by its movement
public class mPlayerControl : MonoBehaviour
{
    public NavMeshAgent NM_Agent;
    public Animator _Animator;
    public MovementStateManager movement_Manager;
    /// <summary>
    /// Created with the object, so it exists before Awake and before SetPlayer.
    /// </summary>
    public mPlayerStateManager stateManager = new mPlayerStateManager();
    public mPlayerEventManager event_Manager;
    public mHandSwitchControl _Control;
    public bool isBlocking;

    public Material _Upper_Material;
    public Material _Lower_Material;
    public Material _Head_Material;
    public Material _Stick_Material;
    public Color _Base_Color = Color.white;
    public Color _Primary_Color = Color.white;
    public Color _Secondary_Color = Color.white;

    private mPlayer _Player;
    private mStick _Stick;

    void Awake()
    {
        NM_Agent = GetComponent<NavMeshAgent>();
        _Animator = GetComponent<Animator>();
        event_Manager = new mPlayerEventManager(this);
        _Control = new mHandSwitchControl(this);
    }

    public mPlayer GetPlayer()
    {
        return _Player;
    }

    //Puts the player on the field with its movement
    public void SetPlayer(mPlayer n_Player)
    {
        _Player = n_Player;
        // Each call replaces the movement manager with a fresh one for this body.
        movement_Manager = new MovementStateManager(this);
    }

    public mStick GetStick()
    {
        return _Stick;
    }

    public void AddStick(string n_Name)
    {
        GameObject stick = new GameObject(n_Name);
        stick.transform.SetParent(transform, false);
        // The stick starts on the right side; the left-hand switch makes x negative to mirror it.
        stick.transform.localPosition = new Vector3(0.3f, 1.1f, 0.4f);
        // Adding mStick creates its two hand grips in its Awake.
        _Stick = stick.AddComponent<mStick>();
    }

    void Update()
    {
        // Only the input player reads the joystick; the others move through their brains.
        if (movement_Manager == null || MatchController.instance == null || MatchController.instance.GetInputPlayer() != this)
            return;
        // The stick's raw axes; pushing diagonally gives (1, 0, 1), a length of about 1.41.
        Vector3 dir = new Vector3(Input.GetAxis("Horizontal"), 0f, Input.GetAxis("Vertical"));
        // Speed is capped at 1, so a diagonal push moves no faster than a straight one.
        movement_Manager.Move(dir, Mathf.Min(dir.magnitude, 1f));
    }

    void LateUpdate()
    {
        if (movement_Manager != null)
            movement_Manager.LateUpdate();
    }

    //The base colour tints the upper and lower uniform, the primary the helmet, the secondary the stick
    public void SetBaseColor(Color n_Color)
    {
        _Base_Color = n_Color;
        // A material that has not been set yet is skipped here and picks up this colour when it is
        // assigned.
        Tint(_Upper_Material, n_Color);
        Tint(_Lower_Material, n_Color);
    }

    public void SetPrimaryColor(Color n_Color)
    {
        _Primary_Color = n_Color;
        Tint(_Head_Material, n_Color);
    }

    public void SetSecondaryColor(Color n_Color)
    {
        _Secondary_Color = n_Color;
        Tint(_Stick_Material, n_Color);
    }

    /// <summary>
    /// Each setter works on a copy made with new Material, so tinting never changes the shared
    /// source material.
    /// </summary>
    public void SetUpperMaterial(Material n_Material) { _Upper_Material = Tint(new Material(n_Material), _Base_Color); }
    public void SetLowerMaterial(Material n_Material) { _Lower_Material = Tint(new Material(n_Material), _Base_Color); }
    public void SetHeadMaterial(Material n_Material) { _Head_Material = Tint(new Material(n_Material), _Primary_Color); }
    public void SetStickMaterial(Material n_Material) { _Stick_Material = Tint(new Material(n_Material), _Secondary_Color); }
    /// <summary>
    /// These copies keep the source material's own colour and ignore the stored one.
    /// </summary>
    public void SetUpperMaterialWithoutColor(Material n_Material) { _Upper_Material = new Material(n_Material); }
    public void SetLowerMaterialWithoutColor(Material n_Material) { _Lower_Material = new Material(n_Material); }
    public void SetHeadMaterialWithoutColor(Material n_Material) { _Head_Material = new Material(n_Material); }
    public void SetStickMaterialWithoutColor(Material n_Material) { _Stick_Material = new Material(n_Material); }

    /// <summary>
    /// Returns the same material, so it can tint and assign in one step; a null material is passed
    /// through unchanged.
    /// </summary>
    private Material Tint(Material n_Material, Color n_Color)
    {
        if (n_Material != null)
            n_Material.color = n_Color;
        return n_Material;
    }
}
