using UnityEngine;

/// <summary>
/// The pipes ahead of and behind the player. pipes[1] is the current one and lies at the system's
/// origin; the system sits so that its start is at the player. A pipe carries a gate or pickups,
/// never both; the first pipes of a round carry nothing, and the bonus round has no gates.
/// </summary>
public class PipeSystem : MonoBehaviour
{
	public int pipeCount = 4;
	public int emptyPipeCount = 2;

	Pipe[] pipes;
	int made;

	void Awake()
	{
		pipes = new Pipe[pipeCount];
		for (int i = 0; i < pipes.Length; i++)
		{
			GameObject go = new GameObject("Pipe");
			go.transform.SetParent(transform, false);
			pipes[i] = go.AddComponent<Pipe>();
			go.AddComponent<MeshCollider>().enabled = false;
		}
		LeanTween.addListener(GameEvents.GATE, onGate);
	}

	void OnDestroy()
	{
		LeanTween.removeListener(GameEvents.GATE, onGate);
	}

	/// <summary>Turns the coming gate by the world rotation the player sends with GATE.</summary>
	void onGate(LTEvent e)
	{
		Pipe next = pipes[2];
		if (next.withItems)
		{
			next.item.Rotate((float)e.data);
		}
	}

	public Pipe SetupFirstPipe()
	{
		made = 0;
		for (int i = 0; i < pipes.Length; i++)
		{
			pipes[i].Generate();
			if (i > 0)
			{
				pipes[i].AlignWith(pipes[i - 1]);
			}
			fill(pipes[i]);
		}
		alignWithOrigin();
		transform.localPosition = new Vector3(0f, -pipes[1].CurveRadius);
		return pipes[1];
	}

	public Pipe SetupNextPipe()
	{
		Pipe first = pipes[0];
		for (int i = 1; i < pipes.Length; i++)
		{
			pipes[i - 1] = pipes[i];
		}
		pipes[pipes.Length - 1] = first;
		alignWithOrigin();
		first.Generate();
		first.AlignWith(pipes[pipes.Length - 2]);
		fill(first);
		transform.localPosition = new Vector3(0f, -pipes[1].CurveRadius);
		return pipes[1];
	}

	/// <summary>Moves the pipes together so that the current one lies at the origin.</summary>
	void alignWithOrigin()
	{
		Transform current = pipes[1].transform;
		foreach (Pipe pipe in pipes)
		{
			if (pipe.transform != current)
			{
				pipe.transform.SetParent(current);
			}
		}
		current.localPosition = Vector3.zero;
		current.localRotation = Quaternion.identity;
		foreach (Pipe pipe in pipes)
		{
			if (pipe.transform != current)
			{
				pipe.transform.SetParent(transform);
			}
		}
	}

	/// <summary>
	/// While the tutorial runs every pipe has a gate, so its help stops the ball just before one;
	/// later gates and pickups take turns.
	/// </summary>
	void fill(Pipe pipe)
	{
		int n = made++;
		if (n < emptyPipeCount)
		{
			return;
		}
		if (GameModel.GetInstance().isMinigame)
		{
			WorldBehaviour.Instance.generateJewel(pipe);
		}
		else if (!PrefsManager.tutorialShowed() || n % 2 == 0)
		{
			WorldBehaviour.Instance.generateItems(pipe);
			pipe.withItems = true;
		}
		else
		{
			WorldBehaviour.Instance.generateJewel(pipe);
		}
	}

	/// <summary>The ball has died: the pipes' colliders take part from now on.</summary>
	public void setColliders()
	{
		foreach (Pipe pipe in pipes)
		{
			pipe.GetComponent<Collider>().enabled = true;
		}
	}
}
