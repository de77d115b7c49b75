using System.Collections.Generic;
using System.Linq;

public class Response
{
    public System.Action OnDone;

    private bool _isDone;

    public bool IsDone
    {
        get
        {
            // Done only when its own flag is set and every non-null child reports done; null
            // children are ignored.
            return _isDone && (Childs == null || Childs.Where(x => x != null).All(x => x.IsDone));
        }

        set
        {
            _isDone = value;
            // OnDone runs at most once, when done; until then it waits for a later set.
            if (OnDone != null && IsDone)
            {
                OnDone();
                OnDone = null;
            }
        }
    }


    public List<Response> Childs
    {
        get;
        set;
    }

    public Response()
    {
        Childs = new List<Response>();
    }
}
