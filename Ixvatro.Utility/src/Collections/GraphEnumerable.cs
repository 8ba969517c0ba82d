/*
 * Lazily walks a graph from a start node and yields each reachable node once, in depth-first
 * pre-order or breadth-first order. One linked list serves as both stack and queue: breadth first
 * appends children at the tail, while depth first inserts them at the head in their given order. A
 * seen set, seeded with the start node, prevents revisits and stops cycles. Each new enumeration
 * restarts the walk and calls the children function again.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Ixvatro.Utility.Collections
{
    public enum GraphSearchAlgorithm
    {
        DepthFirst,
        BreadthFirst,
    }

    /// <summary>The nodes reachable from a start node through a children function, each once, depth first (pre-order) or breadth first.</summary>
    public class GraphEnumerable<TNode, TChild> : IEnumerable<TNode> where TChild : TNode
    {
        private readonly TNode _start;
        private readonly GraphSearchAlgorithm _algorithm;
        private readonly Func<TNode, IEnumerable<TChild>> _children;
        private readonly bool _includeStart;

        public GraphEnumerable(TNode start, GraphSearchAlgorithm algorithm, Func<TNode, IEnumerable<TChild>> children, bool includeStart)
        {
            _start = start;
            _algorithm = algorithm;
            _children = children;
            _includeStart = includeStart;
        }

        public IEnumerator<TNode> GetEnumerator()
        {
            // The set holds object, so nodes are compared by Equals and GetHashCode, and
            // value-type nodes are boxed.
            var seen = new HashSet<object> { _start };
            var pending = new LinkedList<TNode>();
            pending.AddFirst(_start);
            while (pending.Count > 0)
            {
                var node = pending.First.Value;
                pending.RemoveFirst();
                if (_includeStart || !ReferenceEquals(node, _start))
                {
                    yield return node;
                }

                // Chaining each insert after the previous one keeps siblings in order ahead of
                // older pending nodes: children A, B, C with pending [X] give [A, B, C, X].
                var insertAfter = (LinkedListNode<TNode>)null;
                // A null child sequence counts as no children.
                foreach (var child in _children(node) ?? new TChild[0])
                {
                    // Null children are dropped, and Add returns false for a node already queued
                    // or yielded, so each node is queued at most once.
                    if (child == null || !seen.Add(child))
                    {
                        continue;
                    }

                    if (_algorithm == GraphSearchAlgorithm.BreadthFirst)
                    {
                        pending.AddLast(child);
                    }
                    else
                    {
                        insertAfter = insertAfter == null ? pending.AddFirst(child) : pending.AddAfter(insertAfter, child);
                    }
                }
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
