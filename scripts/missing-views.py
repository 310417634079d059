#!/usr/bin/env python3
"""Lists every view path and view name that the site's controllers return (View("..."), PartialView("...")),
where MVC looks for it, and which are missing: `python3 scripts/missing-views.py [--all]`."""
import glob, os, re, sys

web = os.path.join(os.path.dirname(os.path.abspath(__file__)), "..", "ERPWeb")
left_out = set()
for props in glob.glob(web + "/**/NotBuilt.props", recursive=True):
    left_out |= set(re.findall(r'Compile Remove="([^"]+)"', open(props).read()))

for cs in sorted(glob.glob(web + "/src/**/*.cs", recursive=True)):
    rel = os.path.relpath(cs, web)
    if rel in left_out:
        continue
    text = open(cs, encoding="utf-8-sig").read()
    area = re.match(r"src/Areas/([^/]+)/", rel)
    area = area.group(1) if area else None
    # names given as literals, and those held in a variable that is set from literals in the same file
    named = [(m.start(), m.group(1)) for m in re.finditer(r'\b(?:Partial)?View\(\s*@?"([^"]+)"', text)]
    for m in re.finditer(r"\b(?:Partial)?View\(\s*(\w+)\s*[,)]", text):
        named += [(m.start(), v) for v in re.findall(r"\b" + m.group(1) + r'\s*=\s*@?"([^"]+)"', text)]
    for start, name in named:
        controller = re.findall(r"class (\w+)Controller\b", text[:start])
        if not controller:
            continue
        line = text.count("\n", 0, start) + 1
        if name.startswith("~"):
            places = [name[2:]]
        else:
            places = ([f"Areas/{area}/Views/{controller[-1]}/{name}.cshtml", f"Areas/{area}/Views/Shared/{name}.cshtml"] if area else []) \
                + [f"Views/{controller[-1]}/{name}.cshtml", f"Views/Shared/{name}.cshtml"]
        found = [p for p in places if os.path.exists(os.path.join(web, p))]
        if not found or "--all" in sys.argv:
            print(f"{rel}:{line}\t{name}\t{found[0] if found else 'MISSING ' + places[0]}")
