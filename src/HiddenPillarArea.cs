/*
 * A hidden zone that reveals a pillar and starts a spirit fight after the player stays inside for
 * six seconds. It works only while the required quest is active. It records a world event so the
 * reveal happens only once, and it stops once the pillar's Might ability has points.
 */
using UnityEngine;

public class HiddenPillarArea : AreaInteractable
{

    public ParticleSystem system;
    public ParticleSystem system2;
    public GameObject pillar;
    public WorldEventId pillarWorldEvent;

    bool isOn = false;

    int _waitTime = 6;

    public void Start()
    {
        // The pillar is visible from the start if its world event was already recorded.
        if (Character.Instance.HasWorldEvent(pillarWorldEvent))
        {
            pillar.SetActive(true);
        }
        else
        {
            pillar.SetActive(false);
        }
    }

    public override void OnEnter()
    {
        // CancelInvoke stops every pending Invoke on this behaviour, so re-entering restarts the
        // six-second wait.
        CancelInvoke();
        isOn = true;
        this.Invoke("WaitDone", _waitTime);
    }

    public override void OnExit()
    {
        isOn = false;
    }

    public void WaitDone()
    {
        if (!requirment.IsActiveRequiredQuestActive())
        {
            return;
        }

        // isOn confirms the player is still inside after the wait, since OnExit clears it.
        if (isOn)
        {
            if (Character.Instance.HasWorldEvent(pillarWorldEvent))
            {
                return;
            }
            // Points above zero mean this pillar's Might ability is already unlocked, so nothing
            // happens.
            if (AbilityManager.Instance.GetMightFromPillarId(id).Points > 0)
            {
                return;
            }
            Hud.Instance.ToogleButtons(false);           
            // The collider is disabled before the pillar appears half a second later. The event is
            // recorded before the fight starts six seconds later, so a new entry cannot retrigger
            // the sequence.
            pillar.GetComponent<Collider2D>().enabled = false;
            this.Invoke("SetActive", 0.5f);
            system.Play();
            system2.Play();
            Hud.Instance.AddTextOverlay("Eram quod es, eris quod sum", transform);
            Character.Instance.AddEvent(new WorldEvent(pillarWorldEvent, WorldEventStatus.Yes));
            this.Invoke("StartPillarFight", 6f);
        }
    }

    void SetActive()
    {
        pillar.SetActive(true);
    }

    public void StartPillarFight()
    {
        FightInitializer.StartFight(EnemyEnum.SPIRIT_01, this);
    }
}
