/*
 * Builds a graph of TypeNode objects, one per type given, linked by inheritance and by
 * dependencies added later. The constructor creates every node before resolving any, since Resolve
 * looks up base nodes in the graph. Dependencies must be added before Seal, which makes all link
 * lists read-only and records the roots; GetLoadOrder then walks from those roots.
 */
using System.Collections;

[System.Serializable]
internal class ObjectGraph {
	private System.Collections.IDictionary nodes;
	private System.Collections.IList roots;
	private AssemblyList assemblies;

	public ObjectGraph(
		AssemblyList assemblies
	, AssemblyTypeEnumerator types
	) {
		this.assemblies = assemblies;
		nodes = new System.Collections.Hashtable();
		roots = new System.Collections.ArrayList();

		for (int i = 0, count = types.Count; i < count; ++i) {
			System.Type type = types[i];
			nodes[type] = new TypeNode(type);
		}

		foreach (TypeNode node in nodes.Values) {
			node.Resolve(this);
		}
	}

	public void AddDependency(System.Type dependency
	, System.Type dependent) {
		TypeNode dependencyNode = this[dependency];
		TypeNode dependentNode = this[dependent];

		// Pairs that involve a type outside the graph are ignored silently.
		if ((null == dependencyNode) || (null == dependentNode)) {
			return;
		}

		dependentNode.AddDependency(dependencyNode);
	}

	public void Seal() {
		foreach (TypeNode node in nodes.Values) {
			node.Freeze();
			// A root has no base type or interface within the graph.
			if (0 == node.Bases.Count) {
				roots.Add(node);
			}
		}

		roots = System.Collections.ArrayList.ReadOnly(roots);
	}

	public AssemblyList Assemblies {
		get {
			return assemblies;
		}
	}

	public TypeNode this[System.Type type] {
		get {
			return nodes[type] as TypeNode;
		}
	}

	public bool HasNode(System.Type type) {
		return (null != this[type]);
	}

	public IList GetLoadOrder() {
		IList order = new System.Collections.ArrayList();

		for (int i = 0, count = roots.Count; i < count; ++i) {
			(roots[i] as TypeNode).CollectInto(order);
		}

		return order;
	}
}
