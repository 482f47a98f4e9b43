using UnityEngine;

public class CharSelectionController : MonoBehaviour {

    public int charSelection; //define variable to decide what colltaral object
    public SkillButton sb;
    private SkinController sc;
    public PlayerSkill ps;
    public AudioSource audioSource;

    // Use this for initialization
    void Start () {
        sc = FindObjectOfType<SkinController>(); //control skin
        sb = FindObjectOfType<SkillButton>(); // control button icon
        ps = FindObjectOfType<PlayerSkill>(); // control player skill
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// The class is applied when the player walks out of the selection zone, not on entry.
    /// </summary>
    void OnTriggerExit(Collider other) //logic to change when leaving
    {
        if (other.CompareTag("Player")) //get player only
        {
            // Values other than 1 to 3 do nothing; each branch updates skin, skill icon and skill
            // together so they stay matched.
            if (charSelection == 1)
            {
                sc.changeToSoldier();
                sb.changeToSkill1Icon();
                ps.setCurrentSkill(1);
                audioSource.Play();

                return;
            }

            if(charSelection == 2)
            {
                sc.changeToDoctor();
                sb.changeToSkill2Icon();
                ps.setCurrentSkill(2);
                audioSource.Play();

                return;
            }

            if (charSelection == 3)
            {
                sc.changeToAssassin();
                sb.changeToSkill3Icon();
                ps.setCurrentSkill(3);
                audioSource.Play();

                return;
            }
        }else
            return;  
    }
}
