/*
 * Lets the player link a node of type 0 to a node of type 1 on a different machine by clicking,
 * and draws the link as a two-point line. The first left click stores the node in the player's
 * TempBuildNode. A left click on a second node takes that stored node and passes it to
 * ConnectNode, which points the two nodes' ConnectionNode fields at each other only if the pair
 * passes every check. Each frame Update recomputes HasConnection and redraws the line: to the
 * partner, to the mouse while this node is pending, or collapsed to the origin.
 */
using UnityEngine;

public class AutomationNodeScript : MonoBehaviour
{
    /// <summary>
    /// ConnectNode only pairs a type 0 node with a type 1 node. Once the self and same-machine
    /// checks pass, any other value makes ConnectNode do nothing.
    /// </summary>
    public int NodeType;

    /// <summary>
    /// This can point one way only. Update counts a link only when the partner's ConnectionNode
    /// points back at this object.
    /// </summary>
    public GameObject ConnectionNode;

    public LineRenderer TheLineRenderer;

    public GameObject ParentMachine;

    /// <summary>
    /// Update overwrites this every frame, so setting it from outside has no lasting effect.
    /// </summary>
    public bool HasConnection;


    /// <summary>
    /// Inspector toggles: Update acts on each one once and then sets it back to false.
    /// </summary>
    [Header("Editor Debug Bools")]
    [SerializeField] private bool DoConnection;
    [SerializeField] private bool DoBreakNode;

    private GameObject player;
    [SerializeField] private bool IsPointerOverNode;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// Clears only this side and does not call the partner back, so BreakNode can reach a partner
    /// without recursing. Setting both points to zero collapses the line to a single point.
    /// </summary>
    public void BreakNodeNoInfiniteLoop()
    {
        ConnectionNode = null;
        Vector3[] LinePos = new Vector3[2];
        LinePos[0] = new Vector3(0, 0, 0);
        LinePos[1] = new Vector3(0, 0, 0);
        TheLineRenderer.SetPositions(LinePos);
    }

    /// <summary>
    /// First clears whatever node ConnectionNode names, even if that node's own link points
    /// somewhere else. Then it clears this side the same way BreakNodeNoInfiniteLoop does.
    /// </summary>
    public void BreakNode()
    {
        if (ConnectionNode!=null && ConnectionNode!= gameObject)
        {
            ConnectionNode.GetComponent<AutomationNodeScript>().BreakNodeNoInfiniteLoop();
        }

        ConnectionNode = null;
        Vector3[] LinePos = new Vector3[2];
        LinePos[0] = new Vector3(0, 0, 0);
        LinePos[1] = new Vector3(0, 0, 0);
        TheLineRenderer.SetPositions(LinePos);
    }

    void OnMouseEnter()
    {
        IsPointerOverNode = true;
    }

    private void OnMouseExit()
    {
        IsPointerOverNode = false;
    }

    /// <summary>
    /// Checks run in order: not itself, then a different ParentMachine, then opposite types. Every
    /// rejection calls BreakNode, which also clears the node currently held in ConnectionNode. Two
    /// nodes whose ParentMachine are both null count as the same machine and are rejected. Example:
    /// a type 0 node on machine A and a type 1 node on machine B end up with each one's
    /// ConnectionNode set to the other.
    /// </summary>
    public void ConnectNode(GameObject Node)
    {
        if (Node != gameObject)
        {
            if (ParentMachine != Node.GetComponent<AutomationNodeScript>().ParentMachine)
            {
                if (NodeType == 0)
                {
                    if (Node.GetComponent<AutomationNodeScript>().NodeType == 1)
                    {
                        ConnectionNode = Node;

                        Node.GetComponent<AutomationNodeScript>().ConnectionNode = gameObject;
                    }
                    else
                    {
                        Debug.Log("Cannot connect In Node to In Node");
                        BreakNode();
                    }
                }

                // This is not an else-if, but the first branch leaves NodeType unchanged, so only
                // one of the two branches runs.
                if (NodeType == 1)
                {
                    if (Node.GetComponent<AutomationNodeScript>().NodeType == 0)
                    {
                        ConnectionNode = Node;

                        Node.GetComponent<AutomationNodeScript>().ConnectionNode = gameObject;
                    }
                    else
                    {
                        Debug.Log("Cannot connect Out Node to Out Node");
                        BreakNode();
                    }
                }
            }
            else
            {
                Debug.Log("Cannot connect to the same machine");
                BreakNode();
            }
        }
        else
        {
            Debug.Log("Cannot Connect to self");
            BreakNode();
        }
    }

    // Update is called once per frame
    void Update()
    {
        // The lookup is retried each frame until an object tagged "2dplayer" exists.
        if (player == null)
        {
            player = GameObject.FindGameObjectWithTag("2dplayer");
        }

        if (IsPointerOverNode)
        {
            if (Input.GetMouseButtonDown(0))
            {
                if (player != null)
                {
                    {
                        if (player.GetComponent<PlayerControl2d>().TempBuildNode == null)
                        {
                            // Breaking first means that picking an already linked node as the
                            // start drops its old link.
                            BreakNode();
                            player.GetComponent<PlayerControl2d>().TempBuildNode = gameObject;
                        }
                        else
                        {
                            // Drops this node's old link, then takes the pending node as the
                            // target and clears the pending slot. ConnectNode then either pairs
                            // the two nodes or breaks them.
                            BreakNode();
                            ConnectionNode = player.GetComponent<PlayerControl2d>().TempBuildNode;
                            player.GetComponent<PlayerControl2d>().TempBuildNode = null;

                            ConnectNode(ConnectionNode);
                        }
                    }
                }
            }

            // Right click cancels: it breaks this node's link and clears the pending selection.
            if (Input.GetMouseButtonDown(1))
            {
                BreakNode();
                player.GetComponent<PlayerControl2d>().TempBuildNode = null;
            }
        }

        if (DoBreakNode)
        {
            BreakNode();
            // Flipping the flag back makes the Inspector action run exactly once.
            DoBreakNode = !DoBreakNode;
        }

        if (DoConnection)
        {
            if (ConnectionNode != null)
            {
                ConnectNode(ConnectionNode);
            }
            else
            {
                Debug.Log("ConnectionNode not been set");
            }

            DoConnection = !DoConnection;
        }


        // A link counts only if it is mutual. A null partner, a partner that is this object, or a
        // partner pointing elsewhere all give false.
        if (ConnectionNode != null)
        {
            if (ConnectionNode != gameObject)
            {
                if (ConnectionNode.GetComponent<AutomationNodeScript>().ConnectionNode == gameObject)
                {
                    HasConnection = true;
                }
                else
                {
                    HasConnection = false;
                }
            }
            else
            {
                HasConnection = false;
            }
        }
        else
        {
            HasConnection = false;
        }


        //set the linerenderer
        if (HasConnection)
        {
            Vector3[] LinePos = new Vector3[2];
            LinePos[0] = transform.position;
            LinePos[1] = ConnectionNode.transform.position;
            TheLineRenderer.SetPositions(LinePos);
        }
        else
        {
            // While this node is the pending start, the line follows the mouse in world space. Its
            // z is flattened to 0.
            if (player != null)
            {
                if (player.GetComponent<PlayerControl2d>().TempBuildNode == gameObject)
                {
                    Vector3[] LinePos = new Vector3[2];
                    LinePos[0] = transform.position;

                    Vector3 MousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);


                    LinePos[1] = new Vector3(MousePos.x, MousePos.y, 0);


                    TheLineRenderer.SetPositions(LinePos);
                }
                else
                {
                    // The node has no mutual link and is not pending, so the line collapses to the
                    // origin.
                    Vector3[] LinePos = new Vector3[2];
                    LinePos[0] = new Vector3(0, 0, 0);
                    LinePos[1] = new Vector3(0, 0, 0);
                    TheLineRenderer.SetPositions(LinePos);
                }
            }
        }
    }
}
