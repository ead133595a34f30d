// Stand-in for the accountancies component's user service, which the module only keeps in a
// GCHandle slot (gcg, gci, gcj, gck, gch).
namespace AccountanciesComponent
{
    public class AccountanciesUserService
    {
    }
}
