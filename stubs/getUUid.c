/* Stand-in for the WebGL page's getUUid(), which NetworkManager imports from "__Internal": the page
   takes the player's uuid from its address; here it comes from the environment variable GAME_UUID. */
#include <stdlib.h>
#include <string.h>

char *getUUid(void)
{
    const char *uuid = getenv("GAME_UUID");
    return strdup(uuid ? uuid : "");
}
