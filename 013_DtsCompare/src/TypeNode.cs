/*
 * One type in an ObjectGraph with two pairs of mirrored links: each base lists this node as
 * derived, and each dependency lists it as dependent. Links can be made only while the lists are
 * writable; Freeze wraps them read-only, after which adding a link throws NotSupportedException.
 */
using System.Collections;
using System.Reflection;

[System.Serializable]
internal class TypeNode {
	private System.Type type;
	private IList bases;
	private IList derivedTypes;
	private IList dependencies;
	private IList dependents;

	public TypeNode(System.Type type) {
		this.type = type;
		bases = new ArrayList();
		derivedTypes = new ArrayList();
		dependencies = new ArrayList();
		dependents = new ArrayList();
	}

	private void LinkBase(ObjectGraph graph
	, System.Type baseType) {
		if (null == baseType) {
			return;
		}

		TypeNode baseNode = graph[baseType];
		if ((null != baseNode) && !bases.Contains(baseNode)) {
			baseNode.derivedTypes.Add(this);
			bases.Add(baseNode);
		}
	}

	internal void Resolve(ObjectGraph graph) {
		LinkBase(graph, type.BaseType);

		// GetInterfaces also returns interfaces inherited from ancestors, so a type links directly
		// to each of them that is in the graph.
		foreach (System.Type interfaceType in type.GetInterfaces()) {
			LinkBase(graph, interfaceType);
		}
	}

	internal void AddDependency(TypeNode node) {
		if (null == node) {
			return;
		}

		if (!dependencies.Contains(node)) {
			node.dependents.Add(this);
			dependencies.Add(node);
		}
	}

	internal void Freeze() {
		bases = ArrayList.ReadOnly(bases);
		derivedTypes = ArrayList.ReadOnly(derivedTypes);
		dependencies = ArrayList.ReadOnly(dependencies);
		dependents = ArrayList.ReadOnly(dependents);
	}

	public IList Bases {
		get {
			return bases;
		}
	}

	public IList DerivedTypes {
		get {
			return derivedTypes;
		}
	}

	public IList Dependencies {
		get {
			return dependencies;
		}
	}

	public IList Dependents {
		get {
			return dependents;
		}
	}

	public void CollectInto(IList list) {
		// Post-order walk: dependents and derived types are added before this type, so with B
		// deriving from A a walk from A yields [B, A]; the Contains check keeps a type reached by
		// several paths to one entry.
		if (list.Contains(type)) {
			return;
		}

		for (int i = 0, count = dependents.Count; i < count; ++i) {
			(dependents[i] as TypeNode).CollectInto(list);
		}

		for (int j = 0, derivedCount = derivedTypes.Count; j < derivedCount; ++j) {
			(derivedTypes[j] as TypeNode).CollectInto(list);
		}

		list.Add(type);
	}
}
