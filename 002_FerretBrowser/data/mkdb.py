# Makes the browser's database files from schema.sql (run by FerretBrowser.csproj at build time):
# mkdb.py SCHEMA MAIN MINI. MAIN gets the statements above the "-- mini only" line, MINI all.
import os, sqlite3, sys
sql = open(sys.argv[1], encoding="utf-8").read()
for path, script in ((sys.argv[2], sql.split("\n-- mini only")[0]), (sys.argv[3], sql)):
    os.makedirs(os.path.dirname(path) or ".", exist_ok=True)
    if os.path.exists(path):
        os.remove(path)
    con = sqlite3.connect(path)
    con.executescript(script)
    con.close()
