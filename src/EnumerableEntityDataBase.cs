/*
 * Makes a keyed data table enumerable: subclasses supply the generic enumerator, the non-generic
 * one forwards to it, and Enumerator wraps the table through OfType.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public abstract class EnumerableEntityDataBase<T> : EntityDataBase<T>, IEnumerable<T> {
    public abstract IEnumerator<T> GetEnumerator();

    protected EnumerableEntityDataBase(int campaignIndex) : base(campaignIndex) {
    }

    IEnumerator IEnumerable.GetEnumerator() {
        return GetEnumerator();
    }

    public IEnumerable<T> Enumerator {
        get { return this.OfType<T>(); }
    }
}
