// Stand-in for TinyLMS (utility/tinylms.jar), which can't be had here. Called as
//   java -jar tinylms.jar <package.zip> -html <folder>/
// it unpacks the SCORM 1.2 package into the folder and writes there, from the package's
// imsmanifest.xml, imsmanifest.js (the organization as JavaScript data) and course.xml in the form
// that WelvaNex's TinyLMSSCODataImport reads: <course title="...">, then one <item> per item of
// the organization, in order, with identifier, type, title, launch, parameters, datafromlms,
// prerequisites, masteryscore, maxtimeallowed, timelimitaction and depth.
import java.io.*;
import java.nio.charset.StandardCharsets;
import java.nio.file.*;
import java.util.*;
import java.util.zip.*;
import javax.xml.parsers.DocumentBuilderFactory;
import org.w3c.dom.*;

public class TinyLMS {
    static final String[] FIELDS = { "identifier", "type", "title", "launch", "parameters", "datafromlms",
        "prerequisites", "masteryscore", "maxtimeallowed", "timelimitaction", "depth" };

    public static void main(String[] args) throws Exception {
        if (args.length != 3 || !args[1].equals("-html")) {
            System.err.println("usage: java -jar tinylms.jar <package.zip> -html <folder>/");
            System.exit(2);
        }
        Path folder = Paths.get(args[2]).toAbsolutePath().normalize();
        try (ZipInputStream zip = new ZipInputStream(new FileInputStream(args[0]))) {
            for (ZipEntry entry; (entry = zip.getNextEntry()) != null; ) {
                Path target = folder.resolve(entry.getName()).normalize();
                if (!target.startsWith(folder))
                    throw new IOException("entry outside the folder: " + entry.getName());
                if (entry.isDirectory()) {
                    Files.createDirectories(target);
                } else {
                    Files.createDirectories(target.getParent());
                    Files.copy(zip, target, StandardCopyOption.REPLACE_EXISTING);
                }
            }
        }
        DocumentBuilderFactory factory = DocumentBuilderFactory.newInstance();
        factory.setNamespaceAware(true);
        Element manifest = factory.newDocumentBuilder().parse(folder.resolve("imsmanifest.xml").toFile()).getDocumentElement();

        Map<String, Element> resources = new HashMap<>();
        for (Element resource : children(first(manifest, "resources"), "resource"))
            resources.put(resource.getAttribute("identifier"), resource);
        Element organizations = first(manifest, "organizations");
        Element organization = null;
        for (Element candidate : children(organizations, "organization"))
            if (organization == null || candidate.getAttribute("identifier").equals(organizations.getAttribute("default")))
                organization = candidate;

        List<Map<String, String>> items = new ArrayList<>();
        collect(organization, 1, resources, items);
        String title = text(first(organization, "title"));

        StringBuilder xml = new StringBuilder("<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<course title=\"" + escape(title) + "\">\n");
        StringBuilder js = new StringBuilder("var imsmanifest = {\n  title: " + quote(title) + ",\n  items: [\n");
        for (Map<String, String> item : items) {
            xml.append("  <item");
            js.append("    {");
            for (String field : FIELDS) {
                xml.append(' ').append(field).append("=\"").append(escape(item.get(field))).append('"');
                js.append(field.equals("identifier") ? " " : ", ").append(field).append(": ").append(quote(item.get(field)));
            }
            xml.append("/>\n");
            js.append(" },\n");
        }
        Files.write(folder.resolve("course.xml"), xml.append("</course>\n").toString().getBytes(StandardCharsets.UTF_8));
        Files.write(folder.resolve("imsmanifest.js"), js.append("  ]\n};\n").toString().getBytes(StandardCharsets.UTF_8));
    }

    /** Adds each item under parent, depth first, in document order. */
    static void collect(Element parent, int depth, Map<String, Element> resources, List<Map<String, String>> items) {
        for (Element element : children(parent, "item")) {
            Map<String, String> item = new HashMap<>();
            Element resource = resources.get(element.getAttribute("identifierref"));
            item.put("identifier", element.getAttribute("identifier"));
            item.put("type", resource == null ? "" : adlcp(resource, "scormtype"));
            item.put("title", text(first(element, "title")));
            item.put("launch", resource == null ? "" : resource.getAttribute("href"));
            item.put("parameters", element.getAttribute("parameters"));
            for (String field : new String[] { "datafromlms", "prerequisites", "masteryscore", "maxtimeallowed", "timelimitaction" })
                item.put(field, text(firstAdlcp(element, field)));
            item.put("depth", Integer.toString(depth));
            items.add(item);
            collect(element, depth + 1, resources, items);
        }
    }

    static List<Element> children(Element parent, String name) {
        List<Element> list = new ArrayList<>();
        if (parent != null)
            for (Node node = parent.getFirstChild(); node != null; node = node.getNextSibling())
                if (node instanceof Element && name.equals(node.getLocalName()))
                    list.add((Element) node);
        return list;
    }

    static Element first(Element parent, String name) {
        List<Element> list = children(parent, name);
        return list.isEmpty() ? null : list.get(0);
    }

    /** An adlcp: child element, whatever prefix the manifest gives it. */
    static Element firstAdlcp(Element parent, String name) {
        for (Element element : children(parent, name))
            if (element.getNamespaceURI() != null && element.getNamespaceURI().contains("adlcp"))
                return element;
        return null;
    }

    static String adlcp(Element element, String name) {
        NamedNodeMap attributes = element.getAttributes();
        for (int i = 0; i < attributes.getLength(); i++)
            if (name.equalsIgnoreCase(attributes.item(i).getLocalName()))
                return attributes.item(i).getNodeValue();
        return "";
    }

    static String text(Element element) { return element == null ? "" : element.getTextContent().trim(); }

    static String escape(String value) {
        return value.replace("&", "&amp;").replace("<", "&lt;").replace("\"", "&quot;");
    }

    static String quote(String value) {
        return "\"" + value.replace("\\", "\\\\").replace("\"", "\\\"").replace("\n", "\\n").replace("\r", "") + "\"";
    }
}
