<?xml version="1.0" encoding="utf-8"?>
<!-- Turns the XML that the report wizard writes (root/databases, root/differences) into an HTML page. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" encoding="utf-8" indent="yes" />
  <xsl:template match="/root">
    <html>
      <head>
        <title>SQL Compare report</title>
        <style>
          body { font-family: Arial, sans-serif; font-size: 10pt; }
          table { border-collapse: collapse; }
          td, th { border: 1px solid #999; padding: 2px 6px; text-align: left; vertical-align: top; }
          pre { margin: 0; font-family: monospace; }
          .different { background: #fdd; } .leftonly { background: #dfd; } .rightonly { background: #ddf; }
        </style>
      </head>
      <body>
        <h1>SQL Compare report</h1>
        <h2>Databases</h2>
        <xsl:for-each select="databases/database">
          <p><xsl:value-of select="description" /></p>
        </xsl:for-each>
        <p><xsl:value-of select="databases/timestamp" /></p>
        <h2>Comparison summary</h2>
        <table>
          <tr><th>Type</th><th>Name</th><th>Status</th></tr>
          <xsl:for-each select="differences/difference">
            <tr>
              <td><xsl:value-of select="objecttype" /></td>
              <td><a href="#object{@id}"><xsl:value-of select="name" /></a></td>
              <td>
                <xsl:choose>
                  <xsl:when test="action = 'OnlyIn1'">Only in database 1</xsl:when>
                  <xsl:when test="action = 'OnlyIn2'">Only in database 2</xsl:when>
                  <xsl:when test="action = 'Equal'">Identical</xsl:when>
                  <xsl:otherwise><xsl:value-of select="action" /></xsl:otherwise>
                </xsl:choose>
              </td>
            </tr>
          </xsl:for-each>
        </table>
        <h2>Objects</h2>
        <xsl:for-each select="differences/difference">
          <h3 id="object{@id}"><xsl:value-of select="objecttype" /><xsl:text> </xsl:text><xsl:value-of select="name" /></h3>
          <table>
            <tr><th>Database 1</th><th>Database 2</th></tr>
            <xsl:for-each select="comparestrings/comparestring">
              <tr class="{action}">
                <td><pre><xsl:value-of select="leftstring" /></pre></td>
                <td><pre><xsl:value-of select="rightstring" /></pre></td>
              </tr>
            </xsl:for-each>
          </table>
        </xsl:for-each>
      </body>
    </html>
  </xsl:template>
</xsl:stylesheet>
