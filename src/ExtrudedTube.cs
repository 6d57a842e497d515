/*
 * Grows a physical tube behind this object as a chain of jointed links. Prepare ties the tube to
 * its Extruder and shape data, and Extrude switches laying on or off. Outside Pause and while
 * isExtrude is set, Update first moves the links onto the extruder's current shape, then runs
 * UpdateChains, then lays a link once the tube has moved a step and the count cap allows.
 * SetChains creates each link and AddChain sets up the joint of the last one. UpdateChains merges
 * the links into one body after a bend and trims or drops links that lag behind.
 */
using System.Collections.Generic;
using System.Linq;
using Sirenix.OdinInspector;
using UnityEngine;

public partial class ExtrudedTube : MonoBehaviour
{
    /// <summary>
    /// One laid link: its physics components, the shape it was cut from and the length it was
    /// stretched over.
    /// </summary>
    public class Chain
    {
        public Rigidbody rigidbody;
        public Transform transform;
        public ConfigurableJoint joint;
        public BoxCollider boxCollider;
        public ExtruderShape shape;
        public bool isAnchor;
        /// <summary>
        /// The gap the link was laid over, equal to its local z scale at first; each trimming pass
        /// in UpdateChains subtracts lagDeleted from it.
        /// </summary>
        public float distance;
    }

    public ExtruderShapeData shapeData;

    /// <summary>
    /// Static, so every tube shares it: a link bent this many degrees or more triggers the merge in
    /// UpdateChains, and AddChain uses the same number as angular spring and damper.
    /// </summary>
    public static float angleLimit = 30f;
    /// <summary>
    /// Static linear spring and damper for every link's joint; zero by default.
    /// </summary>
    public static float linearLimit;
    public List<Chain> chains = new List<Chain>();

    /// <summary>
    /// Must run before any Update that gets past the isExtrude check, since Update reads extruder;
    /// the first step is measured from the position at this call.
    /// </summary>
    public void Prepare(Extruder extruder, ExtruderShapeData data)
    {
        this.extruder = extruder;
        shapeData = data;
        lastPositionExtrude = transform.position;
    }

    /// <summary>
    /// Only switches laying; Update clears the flag itself at the count cap or when links lag too
    /// far.
    /// </summary>
    public void Extrude(bool isActive)
    {
        this.isActive = isActive;
    }

    private Vector3 lastPositionExtrude;

    private void Update()
    {
        // Extrusion and chain upkeep pause during the Pause state.
        if(GameStateManager.State == GameState.Pause)
        {
            return;
        }

        if (!isExtrude)
        {
            return;
        }

        // currentExtruderShape starts null, so the first pass adopts the extruder's shape; on any
        // later switch each link takes the new shape and its collider takes
        // collisionShape.position as size.
        if (currentExtruderShape != extruder.extruderShape)
        {
            chains.ForEach(x =>
            {
                x.shape = extruder.extruderShape;
                x.boxCollider.size = extruder.extruderShape.collisionShape.position;
            });
            currentExtruderShape = extruder.extruderShape;
        }

        // Runs before the isActive check, so merging, trimming and dropping go on after laying
        // stops.
        UpdateChains();

        if (!isActive)
        {
            return;
        }

        float extrudeLength = Vector3.Distance(transform.position, lastPositionExtrude);
        // Both tests must pass: with step 0.5 and counts 20, nothing is laid at 0.4 units, nor
        // once 20 links exist.
        if (extrudeLength >= currentExtruderShape.step && chains.Count < currentExtruderShape.counts)
        {
            // Multiplies local scale by lossy scale per axis, z also by ExtrudeSize: local (1,1,1)
            // under a parent of scale 2 with ExtrudeSize 0.5 becomes (2,2,1).
            Vector3 lossyScale = transform.lossyScale;
            transform.localScale = new Vector3(lossyScale.x * transform.localScale.x,
                lossyScale.y * transform.localScale.y,
                lossyScale.z * extruder.ExtrudeSize * transform.localScale.z);
            // The tube's own joint; its body, if any, becomes the new link's connected body.
            ConfigurableJoint joint = GetComponent<ConfigurableJoint>();
            SetChains(joint);
            // Reset before AddChain, which sets up whichever link is last in the list.
            lastPositionExtrude = transform.position;
            AddChain();
        }
        if(chains.Count >= currentExtruderShape.counts)
        {
            this.isActive = false;
        }
    }

    private void UpdateChains()
    {
        if (chains.Count == 0)
        {
            return;
        }
        bool isUpdate = false;
        foreach (Chain chain in chains)
        {
            // Local rotation, so this tests a link's bend against its parent; 31 degrees against
            // the default 30 triggers the merge.
            if (Quaternion.Angle(chain.transform.localRotation, Quaternion.identity) >= angleLimit)
            {
                isUpdate = true;
                break;
            }
        }
        if (isUpdate)
        {
            foreach (Chain chain in chains)
            {
                // Joints are freed before their components are destroyed, so nothing stays locked
                // in the same frame; the body that merged links has no joint.
                if (chain.joint == null)
                    continue;
                chain.joint.angularXMotion = ConfigurableJointMotion.Free;
                chain.joint.angularYMotion = ConfigurableJointMotion.Free;
                chain.joint.angularZMotion = ConfigurableJointMotion.Free;
                chain.joint.xMotion = ConfigurableJointMotion.Free;
                chain.joint.yMotion = ConfigurableJointMotion.Free;
                chain.joint.zMotion = ConfigurableJointMotion.Free;
            }
            // Destroy takes effect at the end of the frame, so the transforms and list entries are
            // still usable below.
            foreach (Chain chain in chains)
            {
                Destroy(chain.rigidbody);
                Destroy(chain.boxCollider);
                Destroy(chain.joint);
            }
            // A single link is not merged: it moves to the tube's parent and the list empties, so
            // later frames return early until Update lays a new link.
            if(chains.Count < 2)
            {
                foreach(Chain chain in chains)
                {
                    chain.transform.SetParent(transform.parent);
                }
                chains.Clear();
                return;
            }
            // A new root under the first link's parent, with that parent's rotation, takes every
            // link but the last; assigning parent keeps each link's world pose. The list is then
            // replaced by one entry holding only root's Rigidbody and transform.
            GameObject root = new GameObject();
            root.transform.position = chains[0].transform.position - chains[0].transform.localPosition;
            root.transform.parent = chains[0].transform.parent;
            root.transform.rotation = chains[0].transform.parent.rotation;
            for (int i = 0; i < chains.Count - 1; i++)
            {
                chains[i].transform.parent = root.transform;
            }
            Destroy(chains[0].rigidbody);
            chains.Clear();
            chains.Add(new Chain()
            {
                rigidbody = root.AddComponent<Rigidbody>(),
                transform = root.transform,
            });
        }
        else
        {
            // While isSimulate is false, each frame without a bend tries to lay a link jointed to
            // the last one.
            if (!isSimulate)
            {
                SetChains(chains[chains.Count - 1].joint);
            }
        }
        // Lag test: distance from the last lay point to the last link, less that link's z length;
        // 3.0 away with z 0.5 gives 2.5, which passes for lagDeleted 2.
        if(chains.Count > 0 && 
            Vector3.Distance(
            lastPositionExtrude,
            chains[chains.Count - 1].transform.position) - chains[chains.Count - 1].transform.localScale.z>= 
            currentExtruderShape.lagDeleted)
        {
            // On each pass where the test holds, every link drops if its distance is under
            // lagDeleted or else shrinks by it. With lagDeleted 2, a distance of 5 goes to 3, then
            // 1, then drops. Both cases leave an endPrefab copy at the link's pose for one second.
            isActive = false;
            chains.ForEach(x =>
            {
                if(x.distance < currentExtruderShape.lagDeleted)
                {
                    GameObject gameObject = Instantiate(extruder.endPrefab);
                    gameObject.transform.localScale = x.transform.localScale;
                    gameObject.transform.position = x.transform.position;
                    gameObject.transform.rotation = x.transform.rotation;
                    gameObject.transform.SetParent(x.transform.parent);
                    Destroy(gameObject, 1);

                    Rigidbody rigidbody = x.transform.GetComponent<Rigidbody>();
                    if (rigidbody == null)
                    {
                        rigidbody = x.transform.gameObject.AddComponent<Rigidbody>();
                    }
                    // Kinematic, so the Translate below moves the link instead of physics.
                    rigidbody.isKinematic = true;

                    x.transform.SetParent(null);
                    // Detached to the scene root, then moved down in world space by
                    // fallingSpeed/100 per pass; the cast precedes the division, so 50 gives 0.5
                    // units.
                    x.transform.Translate(0, (float)-currentExtruderShape.fallingSpeed /100, 0, Space.World);
                }
                else
                {
                    x.distance -= currentExtruderShape.lagDeleted;
                    GameObject gameObject = Instantiate(extruder.endPrefab);
                    gameObject.transform.localScale = x.transform.localScale;
                    gameObject.transform.position = x.transform.position;
                    gameObject.transform.rotation = x.transform.rotation;
                    gameObject.transform.SetParent(x.transform.parent);
                    Destroy(gameObject, 1);

                    x.transform.localScale = new Vector3(x.shape.xz,x.shape.xz,x.distance);
                }
            });
        }
    }

    /// <summary>
    /// DestroyImmediate because Unity allows one Rigidbody per GameObject, so the old body must be
    /// gone before a fresh, non-kinematic one is added. Deactivating the tube leaves the links
    /// alone, as they are laid under its parent.
    /// </summary>
    public void StopSimulate()
    {
        chains.ForEach(chain => DestroyImmediate(chain.rigidbody));
        chains.ForEach(chain => chain.transform.gameObject.AddComponent<Rigidbody>().AddForce(Vector3.zero));
        transform.gameObject.SetActive(false);
    }

    private bool isActive;

    public bool isExtrude;

    public Bounds bounds;

    [Button]
    public void Frezze(bool isFrezze)
    {
        chains.ForEach(x => x.rigidbody.isKinematic = isFrezze);
    }

    /// <summary>
    /// Needs a ConfigurableJoint on the last entry's object.
    /// </summary>
    private void AddChain()
    {
        // The last link, which SetChains laid and entered, gets its joint's limits.
        ConfigurableJoint joint = chains[chains.Count - 1].transform.GetComponent<ConfigurableJoint>();
        joint.angularXLimitSpring = new SoftJointLimitSpring()
        {
            spring = ExtrudedTube.angleLimit,
            damper = ExtrudedTube.angleLimit,
        };
        joint.angularYZLimitSpring = new SoftJointLimitSpring()
        {
            spring = ExtrudedTube.angleLimit,
            damper = ExtrudedTube.angleLimit,
        };
        joint.linearLimitSpring = new SoftJointLimitSpring()
        {
            spring = ExtrudedTube.linearLimit,
            damper = ExtrudedTube.linearLimit,
        };
        // The limit distance comes from the shape, while the spring uses the static linearLimit.
        joint.linearLimit = new SoftJointLimit()
        {
            limit = currentExtruderShape.linearLimit
        };
        // In EndPhase or without an extruder the link hangs free; otherwise it slides within the
        // limit and bends within limits only if isActitveFlexible, else keeps its rotation.
        if (GameStateManager.State == GameState.EndPhase || extruder == null)
        {
            joint.angularXMotion = ConfigurableJointMotion.Free;
            joint.angularYMotion = ConfigurableJointMotion.Free;
            joint.angularZMotion = ConfigurableJointMotion.Free;
            joint.xMotion = ConfigurableJointMotion.Free;
            joint.yMotion = ConfigurableJointMotion.Free;
            joint.zMotion = ConfigurableJointMotion.Free;
        }
        else
        {
            joint.angularXMotion = isActitveFlexible ? ConfigurableJointMotion.Limited : ConfigurableJointMotion.Locked;
            joint.angularYMotion = isActitveFlexible ? ConfigurableJointMotion.Limited : ConfigurableJointMotion.Locked;
            joint.angularZMotion = isActitveFlexible ? ConfigurableJointMotion.Limited : ConfigurableJointMotion.Locked;
            joint.xMotion = ConfigurableJointMotion.Limited;
            joint.yMotion = ConfigurableJointMotion.Limited;
            joint.zMotion = ConfigurableJointMotion.Limited;
        }
    }

    public bool isActitveScale;
    public bool isActitvePhysic;
    public bool isActitveFlexible;

    private bool isSimulate;

    public float form;
    public float to;

    public float value;

    private ExtruderShape currentExtruderShape;
    private Extruder extruder;

    public StackType stackType;

    [SerializeField]
    private AudioSource knifeSound;

    private Material baseMaterial;

    /// <summary>
    /// Lays the next link where the tube is, once the tube lies a step or more from the last link
    /// (the first link at once): a piece of the current shape under the tube's parent, stretched
    /// over that gap and jointed to the body of the given joint. Only an active tube lays links.
    /// </summary>
    private void SetChains(ConfigurableJoint joint)
    {
        // The first link's gap is the step itself, so it passes the step test; a later link 0.8
        // from the last one is 0.8 long in z.
        float gap = chains.Count == 0 ? currentExtruderShape.step
            : Vector3.Distance(chains[chains.Count - 1].transform.position, transform.position);
        if (!isActive || gap < currentExtruderShape.step)
        {
            return;
        }
        // Links are siblings of the tube, not its children, so they do not follow its transform.
        ExtruderShape link = Instantiate(currentExtruderShape, transform.position, transform.rotation, transform.parent);
        link.transform.localScale = new Vector3(link.xz, link.xz, gap);
        Rigidbody body = link.gameObject.AddComponent<Rigidbody>();
        body.isKinematic = !isActitvePhysic;
        BoxCollider box = link.gameObject.AddComponent<BoxCollider>();
        box.size = currentExtruderShape.collisionShape.position;
        ConfigurableJoint linkJoint = link.gameObject.AddComponent<ConfigurableJoint>();
        // Without a joint or a body on it, connectedBody stays null, which joints the link to the
        // world.
        linkJoint.connectedBody = joint != null ? joint.GetComponent<Rigidbody>() : null;
        // Set only while no base material is known, so an earlier SetupRender value stays.
        baseMaterial ??= link.GetComponentInChildren<Renderer>()?.sharedMaterial;
        chains.Add(new Chain()
        {
            rigidbody = body,
            transform = link.transform,
            joint = linkJoint,
            boxCollider = box,
            shape = currentExtruderShape,
            isAnchor = chains.Count == 0,
            distance = gap,
        });
    }

    /// <summary>
    /// The bounds of the links' centres and sizes, kept in bounds; all zero while there is no link.
    /// </summary>
    public Bounds GetCenterBounds()
    {
        bounds = new Bounds();
        for (int i = 0; i < chains.Count; i++)
        {
            // Each link counts as a box at its position sized by its world scale; links of scale 1
            // at z 0 and z 2 give centre (0,0,1) and size (1,1,3).
            var link = new Bounds(chains[i].transform.position, chains[i].transform.lossyScale);
            if (i == 0)
                bounds = link;
            else
                bounds.Encapsulate(link);
        }
        return bounds;
    }

    public Vector3 GetCenter()
    {
        return GetCenterBounds().center;
    }

    private IEnumerable<Renderer> Renderers()
    {
        // Links sit under the tube's parent, not under the tube, so their renderers are added to
        // the tube's own.
        return GetComponentsInChildren<Renderer>().Concat(chains.SelectMany(chain => chain.transform.GetComponentsInChildren<Renderer>()));
    }

    /// <summary>
    /// Takes the material the tube shows now as its base one (a tube placed on a plate has no
    /// links laid, so its own renderers').
    /// </summary>
    public void SetupRender()
    {
        // With no renderer, baseMaterial becomes null.
        baseMaterial = Renderers().FirstOrDefault()?.sharedMaterial;
    }

    public void BaseHitMaterial()
    {
        foreach (Renderer renderer in Renderers())
            renderer.sharedMaterial = baseMaterial;
    }

    /// <summary>
    /// The hot-plate material, shown while a stop would be perfect.
    /// </summary>
    public void PerfectHitMineMaterial()
    {
        foreach (Renderer renderer in Renderers())
            renderer.sharedMaterial = shapeData._hotPlateMaterial;
    }

    /// <summary>
    /// Tints the tube in the colour of the player's (Mine) nigiri.
    /// </summary>
    public void PlateHitMineMaterial()
    {
        // Renderer.material makes a per-renderer copy, so the shared materials keep their colour;
        // BaseHitMaterial reassigns the shared one.
        foreach (Renderer renderer in Renderers())
            renderer.material.color = GameStatics.NigiriColor.FrontColor;
    }

    public void KnifeSoundStart()
    {
        knifeSound.Play();
    }
}
