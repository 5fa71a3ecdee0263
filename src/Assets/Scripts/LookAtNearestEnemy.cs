/*
 * Aims and fires a turret mounted on an automation module at the nearest object tagged EnemyTag.
 * transform.right is kept pointing away from the target, and bullets fly along -right, so shots
 * travel toward it. Turning, firing and re-targeting all require the module's IsMaintained, and
 * each shot spends bulletmetalcost from the module's metal storage.
 */
using UnityEngine;

public class LookAtNearestEnemy : MonoBehaviour
{
    GameObject[] AllEnemyTags;
    [SerializeField]
    private GameObject ThisModule;
    GameObject NearestTag;
    [SerializeField]
    private GameObject BulletTemplate;
    [SerializeField]
    private float cycletimer = 0.5f;
    [SerializeField]
    private float bulletmetalcost = 0.1f;
    // Start is called before the first frame update
    void Start()
    {
        transform.forward = transform.right;
    }

    void DoLookAtNearestEnemy()
    {
        AllEnemyTags = GameObject.FindGameObjectsWithTag("EnemyTag");
        if (AllEnemyTags.Length != 0)
        {
            // Enemies 1000000 units or more away are never picked; with no enemies, NearestTag
            // keeps its previous value.
            float shortestdistance = 1000000;
            for (int i = 0; i < AllEnemyTags.Length; i++)
            {
                Vector3 distancevector = transform.position - AllEnemyTags[i].transform.position;
                if (distancevector.magnitude < shortestdistance)
                {
                    shortestdistance = distancevector.magnitude;
                    NearestTag = AllEnemyTags[i];
                }
            }
        }
    }

    public void ShootBullet()
    {
        GameObject NewBullet = Instantiate(BulletTemplate, transform.position + (transform.right*-20), Quaternion.identity);
        Rigidbody2D BulletBody = NewBullet.GetComponent<Rigidbody2D>();
        BulletBody.velocity = transform.right*-800;
    }

    // Update is called once per frame
    void Update()
    {
        if(NearestTag != null)
        {
            Debug.DrawLine(transform.position, NearestTag.transform.position, Color.red);
            Vector3 difference = transform.position - NearestTag.transform.position;
            // Moves 10% of the way toward the away-from-target direction each frame, so turning
            // speed depends on frame rate.
            Vector3 lerp = Vector3.Lerp(transform.right, difference.normalized, 0.1f);
            if (ThisModule.GetComponent<AutomationModuleScript>().IsMaintained)
            {
                transform.right = lerp;
            }

        }


        cycletimer -= Time.deltaTime;
        // The timer resets only when this passes, so with too little metal or no maintenance it
        // stays expired and no new target is searched. After the first interval from cycletimer,
        // it cycles every 0.02 seconds.
        if (cycletimer <= 0 && ThisModule.GetComponent<AutomationModuleScript>().ThisMachineResources.MetalStorage.GetValue() >= bulletmetalcost && ThisModule.GetComponent<AutomationModuleScript>().IsMaintained)
        {
            if(NearestTag != null)
            {
                // Shots need the target within 800 units; TryRemoveValue is called with false to
                // gate the shot, then with true before firing.
                if ((transform.position - NearestTag.transform.position).magnitude < 800 && ThisModule.GetComponent<AutomationModuleScript>().ThisMachineResources.MetalStorage.TryRemoveValue(bulletmetalcost, false))
                {
                    ThisModule.GetComponent<AutomationModuleScript>().ThisMachineResources.MetalStorage.TryRemoveValue(bulletmetalcost, true);
                    ShootBullet();
                }
            }
           


            DoLookAtNearestEnemy();
            cycletimer = 0.02f;
        }
    }
}
